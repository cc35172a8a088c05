/*
 * Seeds first-run defaults in PlayerPrefs, writing each key only when it is missing, so saved
 * progress, cash and purchases are kept. A new player starts with 500 cash and level 1 both
 * current and unlocked. Weapon 1 is selected and owned, weapons 2 to 5 are unowned, and "RateUs"
 * is "no".
 */
using UnityEngine;
public class VariableIntilize : MonoBehaviour
{
    void Start()
    {
        if (!PlayerPrefs.HasKey(Constant._Cash))
        {
            PlayerPrefs.SetFloat(Constant._Cash, 500.0f);
        }
        if (!PlayerPrefs.HasKey(Constant._CurrentLevel))
        {
            PlayerPrefs.SetInt(Constant._CurrentLevel, 1);
        }
        if (!PlayerPrefs.HasKey(Constant._LevelCompleted))
        {
            PlayerPrefs.SetInt(Constant._LevelCompleted, 1);
        }
        // _Weapon holds the selected weapon number; _Weapon1 to _Weapon5 hold 1 for an owned
        // weapon, which is how WeaponManager reads them.
        if (!PlayerPrefs.HasKey(Constant._Weapon))
        {
            PlayerPrefs.SetInt(Constant._Weapon, 1);
        }
        if (!PlayerPrefs.HasKey(Constant._Weapon1))
        {
            PlayerPrefs.SetInt(Constant._Weapon1, 1);
        }
        if (!PlayerPrefs.HasKey(Constant._Weapon2))
        {
            PlayerPrefs.SetInt(Constant._Weapon2, 0);
        }
        if (!PlayerPrefs.HasKey(Constant._Weapon3))
        {
            PlayerPrefs.SetInt(Constant._Weapon3, 0);
        }
        if (!PlayerPrefs.HasKey(Constant._Weapon4))
        {
            PlayerPrefs.SetInt(Constant._Weapon4, 0);
        }
        if (!PlayerPrefs.HasKey(Constant._Weapon5))
        {
            PlayerPrefs.SetInt(Constant._Weapon5, 0);
        }
        if (!PlayerPrefs.HasKey("RateUs"))
        {
            PlayerPrefs.SetString("RateUs", "no");
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
