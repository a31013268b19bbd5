/*
 * Sends GameAnalytics progression events when the app starts, pauses, resumes and quits.
 * isGamePause records a pause so that a "GameResume" event follows only a reported "GamePaused".
 */
using UnityEngine;
using GameAnalyticsSDK;

public class ReportAnalytics : MonoBehaviour
{
    #region Private Field

    private bool isGamePause = false;
    #endregion

    #region Built-in Methods

    void Start()
    {
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, "GameStart");
    }

    void OnApplicationPause(bool isPause)
    {

        if (isPause)
        {
            isGamePause = isPause;
            GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, "GamePaused");
        }
        else
        {
            // An unpause with no recorded pause before it sends nothing.
            if (isGamePause)
            {
                isGamePause = isPause;
                GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, "GameResume");
            }
        }

    }

    void OnApplicationQuit()
    {
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, "GameQuit");
    }

    #endregion
}
