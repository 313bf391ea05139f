// Stand-in for the Tune attribution SDK: nothing is sent; each measured event logs all its values.
using UnityEngine;

namespace TuneSDK
{
    public class TuneEvent
    {
        public string name;
        public double? revenue;
        public string currencyCode, contentId, receipt, receiptSignature;

        public TuneEvent(string name)
        {
            this.name = name;
        }
    }

    public static class Tune
    {
        public static void MeasureEvent(TuneEvent tuneEvent)
        {
            Debug.Log("Tune.MeasureEvent " + tuneEvent.name + " " + tuneEvent.revenue + " " + tuneEvent.currencyCode + " " + tuneEvent.contentId + " " + tuneEvent.receipt + " " + tuneEvent.receiptSignature);
        }
    }
}
