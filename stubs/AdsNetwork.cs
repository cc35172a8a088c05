// Stand-in for the ad networks (unity, admob, chartboost), a service that is not rebuilt: no ad is
// shown, each one prints a line, and a rewarded video counts as watched to its end.
using System;

namespace UnityEngine.Advertisements
{
}

public static class AdsNetwork
{
    public static event Action IncentiveAdReward;

    public static void ShowNonIncentiveAd(string network)
    {
        Console.WriteLine("ad: " + network);
    }

    // Raises the reward once for the handlers attached at this moment.
    public static void ShowIncentiveAd(string network)
    {
        Console.WriteLine("rewarded ad: " + network);
        IncentiveAdReward?.Invoke();
    }
}
