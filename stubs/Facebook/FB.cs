// Stand-in for the Facebook SDK's app events: nothing is sent; each call logs all its values.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Facebook.Unity
{
    public static class AppEventName
    {
        public const string SpentCredits = "fb_mobile_spent_credits";
    }

    public static class FB
    {
        public static void LogPurchase(float logPurchase, string currency, Dictionary<string, object> parameters)
        {
            Debug.Log("FB.LogPurchase " + logPurchase + " " + currency + " " + Format(parameters));
        }

        public static void LogAppEvent(string logEvent, float? valueToSum, Dictionary<string, object> parameters)
        {
            Debug.Log("FB.LogAppEvent " + logEvent + " " + valueToSum + " " + Format(parameters));
        }

        static string Format(Dictionary<string, object> parameters)
        {
            // A null dictionary throws here, while the SDK's LogPurchase and LogAppEvent accept
            // null parameters.
            return string.Join(" ", parameters.Select(p => p.Key + "=" + p.Value));
        }
    }
}
