using UnityEngine;

public class BillBoard : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{

    // Turns to face the player every frame. It needs an active object tagged "Player", or it
    // throws.
    transform.LookAt(GameObject.FindGameObjectWithTag("Player").transform.position);
    }
}
