// Stands in for the iOS store: every purchase comes back unpaid unless a test sets answerPaid.
using System.Collections.Generic;
using UnityEngine;

public class AppleIAP
{
    public static bool answerPaid;

    private static AppleIAP _instance;

    public List<string> productIds = new List<string>();
    public string validationUrl;
    public string lastPurchase;
    public bool lastPurchasePaid;

    public static AppleIAP Instance()
    {
        if (_instance == null)
        {
            _instance = new AppleIAP();
        }
        return _instance;
    }

    public void Initialize(string[] products, bool autoFinish, bool sandbox, string validationURL)
    {
        productIds = new List<string>(products);
        validationUrl = validationURL;
    }

    public AppleIAPItem GetItemInfo(string productId)
    {
        return new AppleIAPItem { productId = productId };
    }

    public void Purchase(string productId, int quantity)
    {
        lastPurchase = productId;
        lastPurchasePaid = answerPaid;
        Debug.Log("AppleIAP: purchase of " + productId + (answerPaid ? " paid" : " failed: unpaid"));
    }
}
