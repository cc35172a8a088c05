/*
 * Handles the rating prompt that GameController opens. Later only hides it. Rate and Never both
 * store "yes" under "RateUs", which stops GameController from opening it again. Rate then opens
 * the same URL choice as RateButton and leaves the dialog visible.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateUsScript : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
    }

    public void Later()
    {

        this.gameObject.SetActive(false);
    }
    public void Rate()
    {
        PlayerPrefs.SetString("RateUs", "yes");
        if (Constant._dName == "Galvodex")
        {
            Application.OpenURL(Constant.GalvodexURLRate_Android);
        }
        else if (Constant._dName == "Torteren")
        {
            Application.OpenURL(Constant.TorterenURLRate_Android);
        }
        else
        {
            Application.OpenURL(Constant.PrivelinURlRate_Android);
        }
    }
    public void Never()
    {
        PlayerPrefs.SetString("RateUs", "yes");
        this.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
