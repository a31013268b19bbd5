/*
 * Holds the app's shared string constants: the in-app product list and preference keys. SceneAds
 * reads REMOVE_ADS as a stored bool before showing an ad.
 */
using UnityEngine;


public class AppsConsts : MonoBehaviour
{
    public static string[] productList = new string[] { "jetfighter_remove_ads" };
    public const string KEY = "YOUR_GOOGLE_PLAY_LICENSE_KEY";

    public const string requestDataString = "htts_unlock_remove_ads";


    public const string TRACK_COUNTER_STRING = "trackcounter";
    //pref string

    public const string REMOVE_ADS = "jetfighter_remove_ads";
    public const string RATING_DIALOG = "rating_dialog";
    public const string IS_FIRST_TIME = "isFirstTime";


}
