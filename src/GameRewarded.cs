/*
 * Adds 2000 to the saved cash whenever the ad network raises its reward event. showVideo requests
 * the rewarded ad, and the handler stays subscribed only while the component is enabled.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class GameRewarded : MonoBehaviour
{
    void OnEnable()
    {
        AdsNetwork.IncentiveAdReward += GetCoinsReward;
    }

    void OnDisable()
    {
        // Unsubscribing here stops the static event from calling a disabled or destroyed
        // component.
        AdsNetwork.IncentiveAdReward -= GetCoinsReward;
    }


    public void showVideo()
    {
        AdsNetwork.ShowIncentiveAd("unity");
        AudioManager._Instance.buttonSound();
    }

    void GetCoinsReward()
    {
        float coinsToGive = 2000;
        float previousCoins = PlayerPrefs.GetFloat(Constant._Cash);
        float currentCoins = previousCoins + coinsToGive;

        PlayerPrefs.SetFloat(Constant._Cash, currentCoins);
    }
}
