// Stand-in for the in-app billing wrapper: no store metadata, and every purchase answers unpaid.
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class JBIAPManager : Singleton<JBIAPManager>
{
    /// <summary>
    /// Only tests set this, to have purchases answer paid.
    /// </summary>
    public static bool AnswerPaid;

    public void BuyItem(string productID, Action<string, bool, ProductType> callback)
    {
        Debug.Log("Billing: buy " + productID + (AnswerPaid ? " paid" : " unpaid"));
        callback(productID, AnswerPaid, ProductType.Consumable);
    }

    public ProductMetadata GetLocalisedData(string productID)
    {
        Debug.Log("Billing: no metadata for " + productID);
        return null;
    }
}
