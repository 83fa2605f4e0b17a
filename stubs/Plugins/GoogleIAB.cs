// Stands in for the Google Play store: every purchase comes back unpaid unless a test sets answerPaid.
using System.Collections.Generic;
using UnityEngine;

public class GoogleIAB
{
    public static bool answerPaid;

    private static GoogleIAB _instance;

    public List<string> productIds = new List<string>();
    public string validationUrl;
    public string lastPurchase;
    public bool lastPurchasePaid;

    public static GoogleIAB Instance()
    {
        if (_instance == null)
        {
            _instance = new GoogleIAB();
        }
        return _instance;
    }

    public void Initialize(string publicKey, string[] products, object onPurchased, object onFailed, string validationURL)
    {
        productIds = new List<string>(products);
        validationUrl = validationURL;
    }

    public void Purchase(string productId)
    {
        lastPurchase = productId;
        lastPurchasePaid = answerPaid;
        Debug.Log("GoogleIAB: purchase of " + productId + (answerPaid ? " paid" : " failed: unpaid"));
    }
}
