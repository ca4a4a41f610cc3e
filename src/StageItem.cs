/*
 * Data for a stage: resource path, description, lock state and coin, money or level unlock
 * requirements.
 */
using UnityEngine;

public class StageItem {

    public string path;
    public string descriptionText;
    public string name;
    public bool isLocked;
    public bool isInApp;
    public int coinsRequiredToUnlock;
    public float moneyRequiredToUnlock;
    public int levelRequiredToUnlock;
    
}
