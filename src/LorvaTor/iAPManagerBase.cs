/*
 * Receives the purchase callbacks and, when restore mode is off, sends each completed product to
 * its own handler according to its definition id. Restore mode starts on and must be turned off
 * with SetIsRestore(false) before any purchase is processed. The restore-specific callbacks do
 * nothing.
 */
using UnityEngine;
using UnityEngine.Purchasing;

namespace LorvaTor
{
    public class iAPManagerBase : LifeCycleAttacher, IIAPEvents
    {
        /// <summary>
        /// Each of these ids is compared exactly and case-sensitively with Product.definition.id,
        /// and any id not listed here goes to the error branch.
        /// </summary>
        private const string k_150DiamondsId = "150_diamonds";
        private const string k_350DiamondsId = "350_diamonds";
        private const string k_500DiamondsId = "500_diamonds";
        private const string k_750DiamondsId = "750_diamonds";
        private const string k_UnlockAllId = "unlock_all";
        private const string k_NoAdsId = "no_ads_iap";

        /// <summary>
        /// Starts as true, so a purchase that completes before SetIsRestore(false) is called is
        /// ignored.
        /// </summary>
        private bool m_IsRestore = true;

        /// <summary>
        /// Returns -1600, the highest value among the shown managers.
        /// </summary>
        protected override int GetExecutionOrder() { return -1600; }

        public void SetIsRestore(bool i_Value)
        {
            m_IsRestore = i_Value;
        }

        // ------------------------------------------
        // IAP Events
        // ------------------------------------------

        public virtual void OnIAP_PurchaseComplete(Product i_Product)
        {
            // A null product is dropped and no handler runs.
            if (i_Product != null)
            {
                // While restore mode is on, completed products skip the per-product handlers
                // entirely.
                if (m_IsRestore == false)
                {
                    processPurchasedProduct(i_Product);
                }
            }
        }
        public void OnIAP_PurchaseRestoreComplete(Product i_Product) { }

        public virtual void OnIAP_PurchaseFailed(Product i_Product, PurchaseFailureReason i_Reason)
        {
            if (m_IsRestore == false)
            {
            }
        }
        public void OnIAP_PurchaseRestoreFailed(Product i_Product, PurchaseFailureReason i_Reason) { }

        // -----------------------------------------
        private void processPurchasedProduct(Product i_Product)
        {

            // For example, the id "350_diamonds" runs onPurchased350Diamonds, but "350_Diamonds"
            // matches no case because the comparison is case-sensitive.
            switch (i_Product.definition.id)
            {
                case k_150DiamondsId:
                    onPurchased150Diamonds(i_Product);
                    break;
                case k_350DiamondsId:
                    onPurchased350Diamonds(i_Product);
                    break;
                case k_500DiamondsId:
                    onPurchased500Diamonds(i_Product);
                    break;
                case k_750DiamondsId:
                    onPurchased750Diamonds(i_Product);
                    break;
                case k_UnlockAllId:
                    onPurchasedUnlockAll(i_Product);
                    break;
                case k_NoAdsId:
                    onPurchasedNoAds(i_Product);
                    break;
                default:
                    // An unknown id is only logged as an error, and no handler runs for it.
                    Debug.LogError(string.Format("Unrecognized productId \"{0}\"", i_Product.definition.id));
                    break;
            }
        }

        private void onPurchased150Diamonds(Product i_Product)
        {
            Debug.LogError("onPurchase150Diamonds");

        }

        private void onPurchased350Diamonds(Product i_Product)
        {
            Debug.LogError("onPurchase350Diamonds");
        }

        private void onPurchased500Diamonds(Product i_Product)
        {
            Debug.LogError("onPurchased500Diamonds");
        }

        private void onPurchased750Diamonds(Product i_Product)
        {
            Debug.LogError("onPurchase750Diamonds");
        }

        private void onPurchasedUnlockAll(Product i_Product)
        {
        }

        private void onPurchasedNoAds(Product i_Product)
        {

        }
    }
}
