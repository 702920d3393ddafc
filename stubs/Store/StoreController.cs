// Stand-in for the app store's purchase service (Unity IAP, UnityEngine.Purchasing): a purchase is
// answered at once. No payment can be made here, so every purchase answers unpaid; only a test's
// own call (AnswerPaid) makes the store answer paid, until the next Engine.Start.
using System;

namespace UnityEngine.Purchasing
{
    public static class StoreController
    {
        static bool s_Paid;

        static StoreController()
        {
            Engine.s_Resets.Add(() => s_Paid = false);
        }

        /// <summary>For tests: the following purchases answer paid (true) or unpaid (false).</summary>
        public static void AnswerPaid(bool paid) => s_Paid = paid;

        public static void InitiatePurchase(string productId, Action<bool> onResult)
        {
            Debug.Log("Store: purchase " + productId + (s_Paid ? " paid" : " unpaid"));
            onResult(s_Paid);
        }
    }
}
