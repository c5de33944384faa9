// Stand-in for the GameAnalytics SDK (GameAnalyticsSDK; plain stand-in, not the SDK): logs each event, nothing leaves the machine.
using UnityEngine;

namespace GameAnalyticsSDK
{
    public enum GAProgressionStatus
    {
        Start,
        Complete
    }

    public enum GAResourceFlowType
    {
        Source,
        Sink
    }

    public class GameAnalytics : MonoBehaviour
    {
        public static void Initialize()
        {
            Debug.Log("GameAnalytics.Initialize");
        }

        public static void NewDesignEvent(string eventName)
        {
            Debug.Log("GameAnalytics design event: " + eventName);
        }

        public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01, int score)
        {
            Debug.Log($"GameAnalytics progression event: {progressionStatus} {progression01} score {score}");
        }

        public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01, string progression02, int score)
        {
            Debug.Log($"GameAnalytics progression event: {progressionStatus} {progression01}:{progression02} score {score}");
        }

        public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01, string progression02, string progression03, int score)
        {
            Debug.Log($"GameAnalytics progression event: {progressionStatus} {progression01}:{progression02}:{progression03} score {score}");
        }

        public static void NewResourceEvent(GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId)
        {
            Debug.Log($"GameAnalytics resource event: {flowType} {amount} {currency} ({itemType} {itemId})");
        }

        /// <summary>
        /// The receipt and signature are ignored here, while GameAnalytics sends them with the
        /// event for receipt validation.
        /// </summary>
        public static void NewBusinessEventGooglePlay(string currency, int amount, string itemType, string itemId, string cartType, string receipt, string signature)
        {
            Debug.Log($"GameAnalytics business event: {amount} {currency} for {itemType} {itemId} ({cartType})");
        }
    }
}
