/*
 * Opens whatever URL the UI event passes in, through Application.OpenURL.
 */
using UnityEngine;

public class PromoScript : MonoBehaviour
{

    public void _OnPromoLink(string storelink)
    {
        Application.OpenURL(storelink);
    }
} 
