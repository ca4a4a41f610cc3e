/*
 * Plain data for a character: resource path, description, unlock cost, lock state and stats.
 */
using UnityEngine;

public class CharacterItem {

    public string path;
    public string descriptionTitle;
    public string descriptionText;
    public string name;
    public bool isLocked;
    public int coinsRequiredToUnlock;
    public float speed;
	public float jumphHeight;
    public float attack;
}
