/*
 * Pages through a set of tutorial panels while game time is frozen, advancing one page per next
 * click and closing after the last.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialUi : MonoBehaviour
{
    public GameObject[] pages;
    /// <summary>
    /// One-based: page N is shown by pages[N - 1]; e.g. with 3 pages, clicks move from 1 to 2 to 3,
    /// then close.
    /// </summary>
    [HideInInspector] public int currentPage = 1;
    #region UNITY_CALLBACKS
    #endregion
    #region PUBLIC_METHODS
    public void OnNextButtonClicked()
    {
        if (IsLastPage())
        {
            HideTutorial();
        }
        else
        {
            pages[currentPage - 1].SetActive(false);
            pages[currentPage].SetActive(true);
            currentPage++;
        }
    }

    public bool IsLastPage()
    {
        if (currentPage == pages.Length)
        {
            return true;
        }
        return false;
    }

    public void HideTutorial()
    {
        // Restores the time frozen by ShowTutorial, then resets so the next showing starts at the
        // first page.
        Time.timeScale = 1;
        gameObject.SetActive(false);
        ResetTutorial();
    }

    public void ResetTutorial()
    {
        for (int i = 0; i < pages.Length; i++)
        {
            pages[i].SetActive(false);
        }
        pages[0].SetActive(true);
        currentPage = 1;
    }

    public void ShowTutorial()
    {
        Time.timeScale = 0;
        gameObject.SetActive(true);
    }
    #endregion
    #region PRIVATE_METHODS
    #endregion
}
