// Stand-in for the OG in-app billing service: there is no store, so every purchase and restore
// answers unpaid (isSuccess false). Only a test's own call to _AnswerPaidForTest makes it answer
// paid; no key, receipt or other path does.
using UnityEngine;
using System;
using System.Collections.Generic;

public class OGIap : Singleton<OGIap> {

    private bool m_logEnabled;
    public bool LogEnabled { get { return m_logEnabled; } set { m_logEnabled = value; } }

    public event Action<string, bool> OnPurchaseProductComplete;
    public event Action<string, bool> OnRestoreProductComplete;

    private bool m_answerPaid;

    public void Init(string androidBase64RsaPublicKey, List<OGIapProductData> products) {
        Debug.Log("OGIap: Init (" + (products == null ? 0 : products.Count) + " products)");
    }

    /// <summary>
    /// For tests only: makes later purchases and restores answer paid (true) or unpaid (false).
    /// </summary>
    public void _AnswerPaidForTest(bool paid) {
        m_answerPaid = paid;
    }

    public void PurchaseProduct(string productId, bool isConsumable) {
        Debug.Log("OGIap: PurchaseProduct " + productId + (m_answerPaid ? " paid" : " unpaid (no store)"));
        if (OnPurchaseProductComplete != null)
            OnPurchaseProductComplete(productId, m_answerPaid);
    }

    public void RestoreProduct(string productId, bool isConsumable) {
        Debug.Log("OGIap: RestoreProduct " + productId + (m_answerPaid ? " paid" : " unpaid (no store)"));
        if (OnRestoreProductComplete != null)
            OnRestoreProductComplete(productId, m_answerPaid);
    }

    public void _RegisterBackdoor() {
        OG.Backdoor.AddTitle("[ OGIap ]");
        OG.Backdoor.AddButton("Enable/Disable Logs", delegate {
            LogEnabled = !LogEnabled;
            OGUtil.SendStatusToBackdoor("OGIap Log Enabled = " + LogEnabled);
        });
    }
}
