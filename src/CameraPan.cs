/*
 * Shows one item of a list at a time and spins it about the world up axis, either by a fixed step
 * each frame or by a drag amount. currentItemiD is shared by every method, so items must be filled
 * before any item is selected or rotated.
 */
using UnityEngine;

public class CameraPan : MonoBehaviour
{

    [SerializeField] float speed;
    [SerializeField] float autoRotate;

    [SerializeField] bool rotateAutomatically;

    [SerializeField] GameObject [] items;

    [SerializeField] int currentItemiD;


    void Update()
    {   

        if(rotateAutomatically){
            // Applied once per frame, so the spin speed follows the frame rate.
            items[currentItemiD].transform.Rotate(Vector3.up, autoRotate, Space.World);
        }

    }

    public void PopulateItems(GameObject[] items){
        this.items = new GameObject[items.Length];

        for(int i = 0 ; i < items.Length ; i++){
            this.items[i] = items[i];
        }
    }
    public int GetCurrentItemID(){
        return currentItemiD;
    }

    public void SetCurrentItem(int itemId){
        currentItemiD = itemId;

        for (int i = 0; i < items.Length; i++)
        {
            items[i].SetActive(false);
        }
        items[currentItemiD].SetActive(true);
    }

    /// <summary>
    /// The last matching name wins; if none matches, the previous index is kept and that item is
    /// shown again.
    /// </summary>
    public void SetCurrentItem(string itemID){
        for (int i = 0; i < items.Length; i++)
        {
            if (items[i].name.Equals(itemID))
            {
                currentItemiD = i;
            }
            items[i].SetActive(false);
        }
        items[currentItemiD].SetActive(true);
    }

    public void RotateItem(float rotationY)
    {
        // Example: with speed 0.5, a drag value of 20 turns the item 10 degrees.
        items[currentItemiD].transform.Rotate(Vector3.up, rotationY * speed, Space.World);
    }

    public void ToggleAutoRotate(){
        rotateAutomatically = !rotateAutomatically;
    }

}
