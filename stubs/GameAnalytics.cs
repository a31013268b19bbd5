// Stand-in for the GameAnalytics SDK, not rebuilt: it reaches no server and writes each progression
// event to the log.
using UnityEngine;

namespace GameAnalyticsSDK
{
    public enum GAProgressionStatus
    {
        Start,
        Complete
    }

    public class GameAnalytics
    {
        public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01)
        {
            Debug.Log("GameAnalytics: " + progressionStatus + " " + progression01);
        }
    }
}
