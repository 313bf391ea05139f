/*
 * Sends two shop events to Tune: a bare one when the shop opens, and a purchase that carries its
 * revenue, currency, item id, receipt and receipt signature.
 */
using TuneSDK;
using UnityEngine;

/// <summary>
/// Measures the shop's events with Tune.
/// </summary>
public class HelperTune : MonoBehaviour
{
    public static void OpenShop()
    {
        Tune.MeasureEvent(new TuneEvent("open_shop"));
    }

    public static void CompletePurchaseEvent(float price, string currency, string itemId, string receipt, string signature)
    {
        TuneEvent purchase = new TuneEvent("purchase");
        purchase.revenue = price;
        purchase.currencyCode = currency;
        purchase.contentId = itemId;
        purchase.receipt = receipt;
        purchase.receiptSignature = signature;
        Tune.MeasureEvent(purchase);
    }
}
