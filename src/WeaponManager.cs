/*
 * Runs the weapon shop. Each weapon's model, name image, lock image, price text and buy button
 * share one array index. Start hides them and shows weapon 1's name and stat bars. OnLeft and
 * OnRight step weaponIndex and call OnClickWeapon, which shows that weapon and its stats. An owned
 * weapon is saved as the selection; otherwise its price and buy button show and Next hides. The
 * BuyWeapon methods take the price from saved cash and mark the weapon owned. Update keeps the
 * cash label and arrow buttons in step with weaponIndex.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class WeaponManager : MonoBehaviour
{
    public GameObject[] Weapon;
    public GameObject[] lockButton;
    public Text[] cashtxt;
    public Text[] infoTxt;
    public Button[] buy;
    public GameObject[] buttonGlow;
    public GameObject nextbutton;
    public GameObject dialog, dialog1;
    public Text totalCash, levelNo;
    public Button[] buttonArr;
    public Image[] weaponName;
    public Image[] wproperty;
    int tempVal;
    /// <summary>
    /// 1-based, matching the case numbers in OnClickWeapon and the _Weapon1 to _Weapon5 keys; array
    /// slots are weaponIndex - 1.
    /// </summary>
    int weaponIndex = 1;
    /// <summary>
    /// Read at array slot, so weapon 3 costs Wprice[2], 20000; weapon 1 costs 0 and is owned from
    /// the first run.
    /// </summary>
    float[] Wprice = { 0, 5000, 20000, 35000, 42000};
    // Use this for initialization
    void Start()
    {
        Time.timeScale = 1f;
        // The bound is Weapon.Length, so cashtxt, lockButton, buy and weaponName need at least
        // that many entries; Wprice holds five.
        for (int i = 0; i < Weapon.Length; i++)
        {
            // Price text is set only here; later code only toggles whether it is visible.
            cashtxt[i].text = ("$ " + Wprice[i]);
            cashtxt[i].gameObject.SetActive(false);
            lockButton[i].SetActive(false);
            buy[i].gameObject.SetActive(false);
            weaponName[i].gameObject.SetActive(false);
        }
        hideDialog();
        hideDialog1();
        // Update sets buttonArr[0] again on its first frame, since weaponIndex starts at 1.
        buttonArr[0].gameObject.SetActive(false);
        weaponName[0].gameObject.SetActive(true);
        // Uses the same values as case 1 in OnClickWeapon. Start does not call OnClickWeapon, so
        // _Weapon is not written until a weapon is browsed.
        WeaponAttribute(80, 35, 50);
        // levelNo here is a Text label showing the saved current level.
        levelNo.text = (PlayerPrefs.GetInt(Constant._CurrentLevel)).ToString();
    }

    // Update is called once per frame
    void Update()
    {
        if (totalCash)
        {
            // Reading cash from PlayerPrefs every frame lets a purchase show up with no extra
            // refresh call.
            totalCash.text = ("$ " + PlayerPrefs.GetFloat(Constant._Cash));
        }
        // Index 1 shows only buttonArr[0], index 5 only buttonArr[1], and 2 to 4 show both. The
        // index 1 test must come first because 1 also fits the middle range.
        if (weaponIndex == 1)
        {
            buttonArr[0].gameObject.SetActive(true);
            buttonArr[1].gameObject.SetActive(false);
        }
        else if (weaponIndex > 0 && weaponIndex < 5)
        {
            buttonArr[0].gameObject.SetActive(true);
            buttonArr[1].gameObject.SetActive(true);
        }
        else if (weaponIndex == 5)
        {
            buttonArr[0].gameObject.SetActive(false);
            buttonArr[1].gameObject.SetActive(true);
        }
    }
    public void OnLeft()
    {
        if (weaponIndex > 5)
        {
            return;
        }

        // Example: weaponIndex 2 becomes 3 and weapon 3 is drawn.
        weaponIndex += 1;

        OnClickWeapon(weaponIndex);

        Debug.Log("Weapon Count is==="+weaponIndex);
    }
    public void OnRight()
    {
        if (weaponIndex < 1)
        {
            return;
        }

        // Example: weaponIndex 3 becomes 2 and weapon 2 is drawn.
        weaponIndex -= 1;

        OnClickWeapon(weaponIndex);
        Debug.Log("Weapon Count is===" + weaponIndex);
    }
    /// <summary>
    /// Opened by a BuyWeapon method when cash is short and hidden 1 s later; the delay runs on
    /// scaled time, which Start set to 1.
    /// </summary>
    void ActiveDialog()
    {
        this.dialog.SetActive(true);
        Invoke("hideDialog", 1.0f);
    }
    public void hideDialog()
    {
        this.dialog.SetActive(false);
    }
    /// <summary>
    /// Opened after a successful purchase and hidden after 0.8 s.
    /// </summary>
    public void showDialiog1()
    {
        this.dialog1.SetActive(true);
        Invoke("hideDialog1", 0.8f);
    }
    public void hideDialog1()
    {
        this.dialog1.SetActive(false);
    }
    public void NextButton()
    {
        AudioManager._Instance.buttonSound();
        SceneManager.LoadScene("Level Selection");
    }
    public void BackButton()
    {
        SceneManager.LoadScene("MainMenu");
        AudioManager._Instance.buttonSound();
    }

    /// <summary>
    /// Buys weapon 2 with Wprice[1] and slot 1; with 6000 cash this leaves 1000. _Weapon is written
    /// only by OnClickWeapon, so the selection changes the next time the weapon is shown.
    /// </summary>
    public void BuyWeapon2()
    {
        float coins= PlayerPrefs.GetFloat(Constant._Cash);
        AudioManager._Instance.buttonSound();
        float weaponPrice = Wprice[1];
        // The test uses >=, so exact cash is enough; 5000 cash leaves 0.
        if (coins >= weaponPrice)
        {
            PlayerPrefs.SetInt(Constant._Weapon2, 1);
            coins = coins - weaponPrice;
            showDialiog1();
            // The reduced balance is saved only on success; the short-cash branch changes nothing
            // saved.
            PlayerPrefs.SetFloat(Constant._Cash, coins);
            lockButton[1].SetActive(false);
            buy[1].gameObject.SetActive(false);
            cashtxt[1].gameObject.SetActive(false);
            nextbutton.SetActive(true);
        }
        else
        {
            ActiveDialog();
        }
    }
    /// <summary>
    /// Same steps as BuyWeapon2 for weapon 3, using Wprice[2] and slot 2.
    /// </summary>
    public void BuyWeapon3()
    {
        float coins= PlayerPrefs.GetFloat(Constant._Cash);
        float weaponPrice = Wprice[2];
        AudioManager._Instance.buttonSound();
        if (coins >= weaponPrice)
        {
            PlayerPrefs.SetInt(Constant._Weapon3, 1);
            coins = coins - weaponPrice;
            this.showDialiog1();
            PlayerPrefs.SetFloat(Constant._Cash, coins);
            lockButton[2].SetActive(false);
            buy[2].gameObject.SetActive(false);
            cashtxt[2].gameObject.SetActive(false);
            nextbutton.SetActive(true);
        }
        else
        {
            ActiveDialog();
        }
    }
    /// <summary>
    /// Same steps as BuyWeapon2 for weapon 4, using Wprice[3] and slot 3.
    /// </summary>
    public void BuyWeapon4()
    {
        float coins= PlayerPrefs.GetFloat(Constant._Cash);
        float weaponPrice = Wprice[3];
        AudioManager._Instance.buttonSound();
        if (coins >= weaponPrice)
        {
            PlayerPrefs.SetInt(Constant._Weapon4, 1);
            coins = coins - weaponPrice;
            this.showDialiog1();
            PlayerPrefs.SetFloat(Constant._Cash, coins);
            lockButton[3].SetActive(false);
            buy[3].gameObject.SetActive(false);
            cashtxt[3].gameObject.SetActive(false);
            nextbutton.SetActive(true);
        }
        else
        {
            this.ActiveDialog();
        }
    }

    /// <summary>
    /// Same steps as BuyWeapon2 for weapon 5, using Wprice[4] and slot 4.
    /// </summary>
    public void BuyWeapon5()
    {
        float coins= PlayerPrefs.GetFloat(Constant._Cash);
        float weaponPrice = Wprice[4];
        AudioManager._Instance.buttonSound();
        if (coins >= weaponPrice)
        {
            PlayerPrefs.SetInt(Constant._Weapon5, 1);
            coins = coins - weaponPrice;
            this.showDialiog1();
            PlayerPrefs.SetFloat(Constant._Cash, coins);
            lockButton[4].SetActive(false);
            buy[4].gameObject.SetActive(false);
            cashtxt[4].gameObject.SetActive(false);
            nextbutton.SetActive(true);
        }
        else
        {
            this.ActiveDialog();
        }
    }

    /// <summary>
    /// index is 1-based. The loop hides every slot and turns Next on, and the switch then decides
    /// whether Next stays on for the weapon shown.
    /// </summary>
    public void OnClickWeapon(int index)
    {
        for (int i = 0; i < Weapon.Length; i++)
        {
            Weapon[i].SetActive(false);
            lockButton[i].SetActive(false);
            cashtxt[i].gameObject.SetActive(false);
            nextbutton.SetActive(true);
            buy[i].gameObject.SetActive(false);
            weaponName[i].gameObject.SetActive(false);
        }
        AudioManager._Instance.buttonSound1();
        // Example: index 3 shows weaponName[2].
        weaponName[index-1].gameObject.SetActive(true);
        switch (index)
        {
            case 1:
                Weapon[index - 1].SetActive(true);
                nextbutton.SetActive(true);
                WeaponAttribute(80, 35, 50);
                // VariableIntilize sets _Weapon1 to 1 on a first run, so this branch is the usual
                // one.
                if (PlayerPrefs.GetInt(Constant._Weapon1) == 1)
                {
                    // Just viewing an owned weapon saves it as the selection, so the last owned
                    // weapon browsed is the one in use.
                    PlayerPrefs.SetInt(Constant._Weapon, 1);
                    lockButton[index - 1].SetActive(false);
                    cashtxt[index - 1].gameObject.SetActive(false);
                  
                }
                else
                {
                    nextbutton.SetActive(false);
                }
                break;

            case 2:
                Weapon[index - 1].SetActive(true);
                WeaponAttribute(50, 88, 65);
                if (PlayerPrefs.GetInt(Constant._Weapon2) == 1)
                {
                    PlayerPrefs.SetInt(Constant._Weapon, 2);
                    lockButton[index - 1].SetActive(false);
                    cashtxt[index - 1].gameObject.SetActive(false);
                    buy[index - 1].gameObject.SetActive(false);
                    nextbutton.SetActive(true);
                }
                else
                {
                    // An unowned weapon shows its lock, price and buy button and hides Next; a
                    // successful purchase turns Next back on.
                    lockButton[index - 1].SetActive(true);
                    cashtxt[index - 1].gameObject.SetActive(true);
                    buy[index - 1].gameObject.SetActive(true);
                    nextbutton.SetActive(false);
                }
                break;

            case 3:
                Weapon[index - 1].SetActive(true);
                WeaponAttribute(60, 53, 88);
                if (PlayerPrefs.GetInt(Constant._Weapon3) == 1)
                {
                    PlayerPrefs.SetInt(Constant._Weapon, 3);
                    lockButton[index - 1].SetActive(false);
                    cashtxt[index - 1].gameObject.SetActive(false);
                    buy[index - 1].gameObject.SetActive(false);
                    nextbutton.SetActive(true);
                }
                else
                {
                    lockButton[index - 1].SetActive(true);
                    cashtxt[index - 1].gameObject.SetActive(true);
                    buy[index - 1].gameObject.SetActive(true);
                    nextbutton.SetActive(false);
                }
                break;

            case 4:
                Weapon[index - 1].SetActive(true);
                WeaponAttribute(90, 80, 70);
                if (PlayerPrefs.GetInt(Constant._Weapon4) == 1)
                {
                    PlayerPrefs.SetInt(Constant._Weapon, 4);
                    lockButton[index - 1].SetActive(false);
                    cashtxt[index - 1].gameObject.SetActive(false);
                    buy[index - 1].gameObject.SetActive(false);
                    nextbutton.SetActive(true);
                }
                else
                {
                    lockButton[index - 1].SetActive(true);
                    cashtxt[index - 1].gameObject.SetActive(true);
                    buy[index - 1].gameObject.SetActive(true);
                    nextbutton.SetActive(false);
                }
                break;

            case 5:
                Weapon[index - 1].SetActive(true);
                WeaponAttribute(97, 90, 100);
                if (PlayerPrefs.GetInt(Constant._Weapon5) == 1)
                {
                    PlayerPrefs.SetInt(Constant._Weapon, 5);
                    lockButton[index - 1].SetActive(false);
                    cashtxt[index - 1].gameObject.SetActive(false);
                    buy[index - 1].gameObject.SetActive(false);
                    nextbutton.SetActive(true);
                }
                else
                {
                    lockButton[index - 1].SetActive(true);
                    cashtxt[index - 1].gameObject.SetActive(true);
                    buy[index - 1].gameObject.SetActive(true);
                    nextbutton.SetActive(false);
                }
                break;
        }
    }
    /// <summary>
    /// Values are on a 0 to 100 scale and become fill ratios; 88 gives 0.88. wproperty needs three
    /// images, in the order health, cost, rate.
    /// </summary>
    void WeaponAttribute(float health, float cost, float rate)
    {
        wproperty[0].fillAmount = health / 100;
        wproperty[1].fillAmount = cost / 100;
        wproperty[2].fillAmount = rate / 100;
    }
}
