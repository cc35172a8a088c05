/*
 * Plays the button sound, then opens one of three rating URLs. The URL is picked by comparing
 * Constant._dName with two fixed names, with the third URL used for any other value.
 */
using UnityEngine;

public class RateButton : MonoBehaviour {

    public void RateButtonClick()
    {
        AudioManager._Instance.buttonSound();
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
}
