/*
 * Sends purchase and coin-spending events to Facebook App Events, with the package name or store
 * item attached as a custom parameter.
 */
using System.Collections.Generic;
using Facebook.Unity;

public class HelperFacebookTracking : Singleton<HelperFacebookTracking>
{
    public void LogPurchase (float priceAmount, string priceCurrency, string packageName)
    {
        var parameters = new Dictionary<string, object>();
        parameters["tanoojump_packagename"] = packageName;
        FB.LogPurchase(priceAmount, priceCurrency, parameters);
    }

    public void LogSpentCredits (int numGold, string storeItem)
    {
        var parameters = new Dictionary<string, object>();
        parameters["tanoojump_purchased_item"] = storeItem;
        // Reports the gold count as the value of the SpentCredits event.
        FB.LogAppEvent(
            AppEventName.SpentCredits,
            numGold,
            parameters
        );
    }
}
