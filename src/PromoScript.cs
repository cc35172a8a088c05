using UnityEngine;

public class PromoScript : MonoBehaviour
{

    public PromoScript()
    {

    }
    /// <summary>
    /// Opens the given link string exactly as passed in by the button.
    /// </summary>
    public void _OnPromoLink(string storelink)
    {
        Application.OpenURL(storelink);
    }
} 
