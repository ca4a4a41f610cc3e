/*
 * Sets the time scale to 1 and shows the daily bonus at most once per 24 hours, keeping the last
 * grant time in PlayerPrefs as a DateTime binary string.
 */
using UnityEngine;
using System;
using FENRIREL.JB.Utils;

public class DailyBonusManager : MonoBehaviour
{
    void Start()
    {
        //set game time scale one
        Time.timeScale = 1;

        //to check daily bonus amount show available or not
        CheckDailyBonus();
    }

    void CheckDailyBonus()
    {
        DateTime currentTime = DateTime.Now;
        // With nothing stored, the default is now, so the difference is zero and no bonus shows.
        long temp = Convert.ToInt64(PlayerPrefs.GetString("lastPlayedTime", DateTime.Now.ToBinary().ToString()));
        DateTime oldDate = DateTime.FromBinary(temp);
        print("oldDate: " + oldDate);
        TimeSpan difference = currentTime.Subtract(oldDate);
        // Hours are rounded up, so 23 h 1 min counts as 24 and grants the bonus.
        if (Mathf.Ceil((float)difference.TotalHours) >= 24)
        {
            PlayerPrefs.SetString("lastPlayedTime", DateTime.Now.ToBinary().ToString());
            ShowDailyBonus();
        }

        // New users are stamped now, so their first bonus comes a day later.
        if (JBUtil.IsNewUser())
        {
            PlayerPrefs.SetString("lastPlayedTime", DateTime.Now.ToBinary().ToString());
        }
        print("Difference: " + difference);
    }

    void ShowDailyBonus()
    {
        FENRIREL.JB.Utils.Helper.JBResourceHelper.InstantiateGameObject("Prefabs/DailyBonus");
        Singleton<AdManager>.Instance.HideBanner();
    }
}
