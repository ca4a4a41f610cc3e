/*
 * Reveals the Text component's initial string one character at a time. It captures the text at
 * Start, clears the component, then appends a character every delay seconds; for example, 8
 * characters at 0.125 seconds finish in about one second.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class UITextTypeWriter : MonoBehaviour
{
    [SerializeField] private float delay = 0.125f;
    private Text txt;

    private string story;

    void Start()
    {
        txt = GetComponent<Text>();
        story = txt.text;
        txt.text = string.Empty;
        StartCoroutine("PlayText");
    }

    IEnumerator PlayText()
    {
        foreach (char c in story)
        {
            txt.text += c;
            // The wait follows each character, so the last one is also followed by a delay before
            // the coroutine ends.
            yield return new WaitForSeconds(delay);
        }
    }
}
