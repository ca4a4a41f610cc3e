// Stand-in for Unity Analytics (UnityEngine.Analytics): each call writes one line saying what was sent.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public enum Gender
    {
        Female = 1
    }

    public static class Analytics
    {
        public static void SetUserGender(Gender gender)
        {
            Console.Out.WriteLine("Analytics.SetUserGender: " + gender);
        }

        public static void SetUserBirthYear(int birthYear)
        {
            Console.Out.WriteLine("Analytics.SetUserBirthYear: " + birthYear);
        }

        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Console.Out.WriteLine("Analytics.CustomEvent: " + customEventName + " {" + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value)) + "}");
        }

        public static void Transaction(string productId, decimal amount, string currency, string receiptPurchaseData, string signature)
        {
            Console.Out.WriteLine("Analytics.Transaction: " + productId + " " + amount + " " + currency);
        }
    }
}
