using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class UnityAnalyticsCustomTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Only user attributes are sent at start. The other two methods are never called here.
        TestUserAttributes();
	}

    // Example of sending a Custom Event
    void TestCustomEvents()
    {
        int numPotions = 5;

        int coins = 100;

        string activeWeaponName = "Weapon_102";

        // Sends a custom analytics event named gameOver with sample values.
        Analytics.CustomEvent("gameOver", new Dictionary<string, object>
          {
            { "potions", numPotions },
            { "coins", coins },
            { "activeWeapon", activeWeaponName },
        });
    }

    // Example event for Monetizing In-App Purchases
    void TestMonetization()
    {
        // Sample purchase values. The currency is an ISO 4217 code and the price is decimal to
        // avoid float rounding.
        string item_sku = "12345abcde"; // The product id of the purchased item 
        decimal item_price = 0.99m; // Use decimal type to send money value 
        string item_currency = "USD"; // Currency type in ISO 4217 format (http://en.wikipedia.org/wiki/ISO_4217#Active_codes)

        // Make In-App purchase tracking call 
        Analytics.Transaction(item_sku, item_price, item_currency, null, null);
    }

    /// <summary>
    /// Sends sample demographic values to Unity Analytics.
    /// </summary>
    void TestUserAttributes()
    {
        // Example of setting user attributes such as gender and birth year.
        var gender = Gender.Female;
        Analytics.SetUserGender(gender);

        var birthYear = 2014;
        Analytics.SetUserBirthYear(birthYear);
    }
}
