// Stands in for the analytics service, which can't be had here: each business event is written with Debug.Log.
using UnityEngine;

namespace Assets._Scripts.Util
{
    public class AnalyticsController : MonoBehaviour
    {
        /// <summary>
        /// Reports a purchase: its price in cents of currency, what was bought, where from, and its receipt.
        /// </summary>
        public void PurchaseSuccessEvent(string currency, int amountInCents, string itemType, string itemId,
            string cartType, string receipt, string signature)
        {
            Debug.Log("BusinessEvent: " + currency + " " + amountInCents + " " + itemType + " " + itemId + " " + cartType
                + " receipt=" + receipt + " signature=" + signature);
        }
    }
}
