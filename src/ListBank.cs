/*
 * Serves a fixed list of ten integers by index as text, reachable through the static Instance that
 * Awake assigns.
 */
using UnityEngine;

public class ListBank : MonoBehaviour {

    private int[] contents = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };

    public static ListBank Instance;

    void Awake()
    {
        Instance = this;
    }


    public string getListContent(int index)
    {
        return contents[index].ToString();
    }

    public int getListLength()
    {
        return contents.Length;   
    }

}
