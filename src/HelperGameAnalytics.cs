/*
 * Wraps GameAnalytics so that business, resource, progression, design and error events are sent
 * only while the coin count saved under ppKeyCoins is below a threshold. The custom dimension
 * setters pass straight through without that check.
 */
using UnityEngine;
using GameAnalyticsSDK;

public class HelperGameAnalytics : MonoBehaviour
{
	/// <summary>
	/// Events stop once the saved coins reach this value. For example, 499999 coins still sends an
	/// event and 500000 does not. The saved value is read again on every call.
	/// </summary>
	private static int _coinsThreshold = 500000;

	/// <summary>
	/// Always uses the Google Play form of the business event, whatever the running platform.
	/// </summary>
	public static void NewBusinessEvent (string currency, int amount, string itemType, string itemId, string cartType, string receipt, string signature)
	{
		if (HelperPlayerPrefs.GetInt ("ppKeyCoins") < _coinsThreshold)
			GameAnalytics.NewBusinessEventGooglePlay (currency, amount, itemType, itemId, cartType, receipt, signature);
	}

	public static void NewResourceEvent (GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId)
	{
		if (HelperPlayerPrefs.GetInt ("ppKeyCoins") < _coinsThreshold)
			GameAnalytics.NewResourceEvent (flowType, currency, amount, itemType, itemId);
	}

	public static void NewProgressionEvent (GAProgressionStatus progressionStatus, string progression01, string progression02, string progression03, int score)
	{
		if (HelperPlayerPrefs.GetInt ("ppKeyCoins") < _coinsThreshold)
			GameAnalytics.NewProgressionEvent (progressionStatus, progression01, progression02, progression03, score);
	}

	public static void NewDesignEvent (string eventName, float eventValue)
	{
		if (HelperPlayerPrefs.GetInt ("ppKeyCoins") < _coinsThreshold)
			GameAnalytics.NewDesignEvent (eventName, eventValue);
	}

	public static void NewDesignEvent (string eventName)
	{
		if (HelperPlayerPrefs.GetInt ("ppKeyCoins") < _coinsThreshold)
			GameAnalytics.NewDesignEvent (eventName);
	}

	public static void NewErrorEvent (GAErrorSeverity severity, string message)
	{
		if (HelperPlayerPrefs.GetInt ("ppKeyCoins") < _coinsThreshold)
			GameAnalytics.NewErrorEvent (severity, message);
	}

	/// <summary>
	/// Custom dimensions are set whatever the coin count.
	/// </summary>
	public static void SetCustomDimension01(string customDimension)
	{
		GameAnalytics.SetCustomDimension01 (customDimension);
	}

	public static void SetCustomDimension02(string customDimension)
	{
		GameAnalytics.SetCustomDimension02 (customDimension);
	}

	public static void SetCustomDimension03(string customDimension)
	{
		GameAnalytics.SetCustomDimension03 (customDimension);
	}
}
