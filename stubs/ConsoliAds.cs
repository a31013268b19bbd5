// Stand-in for the ConsoliAds ad SDK, not rebuilt: it reaches no ad network and writes to the log
// what it was asked for.
using UnityEngine;

public class ConsoliAds
{
    private static ConsoliAds instance;

    public static ConsoliAds Instance
    {
        get
        {
            if (instance == null)
                instance = new ConsoliAds();
            return instance;
        }
    }

    public void HideBanner()
    {
        Debug.Log("ConsoliAds: HideBanner");
    }

    public void ShowInterstitial(int sceneIndex)
    {
        Debug.Log("ConsoliAds: ShowInterstitial " + sceneIndex);
    }
}
