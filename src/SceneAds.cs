/*
 * Shows one interstitial when added, unless the stored REMOVE_ADS flag is true.
 */
using UnityEngine;

public class SceneAds : MonoBehaviour
{
    void Start()
    {
        GameManager.Instance.isFirstTime = false;
        if (!PlayerPrefsX.GetBool(AppsConsts.REMOVE_ADS) && GameManager.Instance.isFirstTime == false)
        {
            GameManager.Instance.isFirstTime = true;
            ConsoliAds.Instance.ShowInterstitial(3);
        }

    }
}
