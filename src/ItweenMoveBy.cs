using UnityEngine;

public class ItweenMoveBy : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Loops forever: moves 0.5 units on x over 2 s, then back.
        iTween.MoveBy(gameObject, iTween.Hash("x", 0.5f, "time", 2, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
