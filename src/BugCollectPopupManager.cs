/*
 * Shows a collected bug's details: other code sets the static name, category and sprite, and each
 * time the popup is enabled, OnEnable copies them into its text fields and icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class BugCollectPopupManager : MonoBehaviour
{
    [SerializeField]
    private Text nameValueTextField;
    [SerializeField]
    private Text categoryValueTextField;
    [SerializeField]
    private Image bugicon;

    public static string nameValue;
    public static string categoryValue;
    public static Sprite bugiconSprite;

    private void OnEnable()
    {
        bugicon.sprite = bugiconSprite;
        nameValueTextField.text = nameValue;
        categoryValueTextField.text = categoryValue;
    }


    // Update is called once per frame
    void Update()
    {
        
    }
}
