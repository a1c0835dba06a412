// Stand-in for billing. It answers unpaid: nothing is restored, and the restore ends by hiding
// UIManager's spinner.
using System;
using UnityEngine;

namespace Valrolix.InAppPurchase {

    public class PurchaseManager : Singleton<PurchaseManager> {
        public void RestoreTransation() {
            Console.WriteLine("billing: no purchases to restore");
            Singleton<UIManager>.Instance.HideSpinner();
        }
    }
}
