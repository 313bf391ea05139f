// Stand-in for the GameAnalytics SDK: nothing is sent; each call logs all its values.
using UnityEngine;

namespace GameAnalyticsSDK
{
    public enum GAResourceFlowType { Undefined, Source, Sink }

    public enum GAProgressionStatus { Undefined, Start, Complete, Fail }

    public enum GAErrorSeverity { Undefined, Debug, Info, Warning, Error, Critical }

    public static class GameAnalytics
    {
        /// <summary>
        /// Logs every call as it is given; the SDK checks each event, such as a resource event's
        /// currency against the currencies set up, and drops one that fails.
        /// </summary>
        static void Log(string call, params object[] values)
        {
            Debug.Log("GameAnalytics." + call + " " + string.Join(" ", values));
        }

        public static void NewBusinessEventGooglePlay(string currency, int amount, string itemType, string itemId, string cartType, string receipt, string signature)
        {
            Log("NewBusinessEventGooglePlay", currency, amount, itemType, itemId, cartType, receipt, signature);
        }

        public static void NewResourceEvent(GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId)
        {
            Log("NewResourceEvent", flowType, currency, amount, itemType, itemId);
        }

        public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01, string progression02, string progression03, int score)
        {
            Log("NewProgressionEvent", progressionStatus, progression01, progression02, progression03, score);
        }

        public static void NewDesignEvent(string eventName, float eventValue)
        {
            Log("NewDesignEvent", eventName, eventValue);
        }

        public static void NewDesignEvent(string eventName)
        {
            Log("NewDesignEvent", eventName);
        }

        public static void NewErrorEvent(GAErrorSeverity severity, string message)
        {
            Log("NewErrorEvent", severity, message);
        }

        public static void SetCustomDimension01(string customDimension)
        {
            Log("SetCustomDimension01", customDimension);
        }

        public static void SetCustomDimension02(string customDimension)
        {
            Log("SetCustomDimension02", customDimension);
        }

        public static void SetCustomDimension03(string customDimension)
        {
            Log("SetCustomDimension03", customDimension);
        }
    }
}
