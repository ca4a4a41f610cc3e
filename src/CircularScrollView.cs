using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Simple scroll view testing script.
/// </summary>
public class CircularScrollView : MonoBehaviour
{

    [SerializeField]
    private float scrollSpeed;

    [SerializeField]
    private Transform[] items;

    /// <summary>
    /// Must be a RawImage on the same object; Update reads it every frame.
    /// </summary>
    private RawImage image;

    // Use this for initialization
    void Start()
    {
        image = GetComponent<RawImage>();
    }

    void ScrollMe()
    {
        // Moves the scroll view down by 0.1 of its normalized range.
        GetComponent<ScrollRect>().normalizedPosition = new Vector2(0, GetComponent<ScrollRect>().normalizedPosition.y - 0.1f);
    }

    #region Private Variables
    #endregion

    /// <summary>
    /// Called once per frame to update the list view.
    /// </summary>
    void Update()
    {
        float tx = Time.deltaTime * scrollSpeed;
        // Scrolls the texture vertically, for example 0.5 speed at 60 fps moves it about 0.0083
        // per frame. The offset keeps growing.
        tx = image.uvRect.y + tx;

        if (tx > 0.8f)
        {
        }

        image.uvRect = new Rect(0, tx, image.uvRect.width, image.uvRect.height);
        MyDebug.LogError(image.material.mainTextureOffset.ToString());
    }

    public void  ValueChanged(Vector2 value)
    {
        MyDebug.LogError(value.ToString());
        if (GetComponent<ScrollRect>().normalizedPosition.y <= 0.5f)
        {
            // Moves the last item to the top, so each call recycles one more item.
            Transform temp = items[items.Length - 1];
            System.Array.Copy(items, 0, items, 1, items.Length - 1);
            items[0] = temp;

            items[0].SetAsFirstSibling();
            
        }
    }



}
