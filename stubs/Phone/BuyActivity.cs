// Stand-in for the phone's com.bazaar.purchase.BuyActivity (the Cafe Bazaar billing screen). It prints
// each purchase request and answers as the store would, through
// UnitySendMessage("AndroidBridge", ...): nothing is bought (PurhcaseFailed) unless a test has called
// AnswerNextPurchasePaid, which makes just the next answer PurhcaseSucceed.
using UnityEngine;

namespace Phone
{
    public static class BuyActivity
    {
        public const string NotPaidReason = "Purchase canceled by user";

        static string nextPaidResult;

        public static string LastSku { get; private set; }

        // Only a test calls this: the next purchase answers PurhcaseSucceed with this result ("sku,token").
        public static void AnswerNextPurchasePaid(string result)
        {
            nextPaidResult = result;
        }

        public static void OpenActivityForPurchase(string sku, string base64Key, bool startPurchase, bool consumable, bool finishLast)
        {
            LastSku = sku;
            Debug.Log("BuyActivity.OpenActivityForPurchase(\"" + sku + "\", key " + (string.IsNullOrEmpty(base64Key) ? "not set" : "set")
                + ", " + startPurchase + ", " + consumable + ", " + finishLast + ")");
            if (nextPaidResult != null)
            {
                string result = nextPaidResult;
                nextPaidResult = null;
                UnityPlayer.UnitySendMessage("AndroidBridge", "PurhcaseSucceed", result);
            }
            else
            {
                UnityPlayer.UnitySendMessage("AndroidBridge", "PurhcaseFailed", NotPaidReason);
            }
        }

        internal static void ResetState()
        {
            nextPaidResult = null;
            LastSku = null;
        }
    }
}
