/*
 * Runs when the player touches a bug pickup, by trigger or by collision: it raises the
 * item-removed and bug-collected events, plays the pickup sound and logs an analytics event.
 * PickupAnimation passes the popup icon, name and category to BugCollectPopupManager. It then
 * either destroys the bug at once or, with hasAnimation set, opens the chest, moves the UI under
 * the Canvas and hides the bug while ShowBugIcon plays a timed reveal that ends in DestroyMe.
 */
using UnityEngine;

using System.Collections;
using FENRIREL.JB.Events;
using FENRIREL.JB.Utils;
using FENRIREL.JB.Utils.Enums;
using FENRIREL.JB.Utils.Helper;
public class BugPickupItem : MonoBehaviour
{
    public string itemName;
    public bool hasAnimation;

    /// <summary>
    /// Category sent with itemName in ItemRemovedArgs on pickup; read through Tag.
    /// </summary>
    public JBItemTag tag;
    public JBItemTag Tag
    {
        get
        {
            return tag;
        }
    }

    [SerializeField] int id;
    [SerializeField] GameObject glowBackground;
    [SerializeField] GameObject glowForeground;
    [SerializeField] GameObject bugIcon;
    [SerializeField] GameObject treasureChest;
    [SerializeField] GameObject bugScaleAnimationObject;
    [SerializeField] GameObject animationUi;
    [SerializeField] Sprite bugPopupIcon;
    [SerializeField] string nameValue;
    [SerializeField] string categoryValue;
    public AudioClip pickUpSfx;

    Animator animator;

    // Use this for initialization
    void Start()
    {

    }


    void OnTriggerEnter(Collider other)
    {

        Debug.Log("triggered Bug");

        if (other.tag == "Player")
        {
            JBEvent.OnItemRemoved(this, new ItemRemovedArgs(itemName, Tag));
            Debug.Log("triggered enter Treasure");
            // On this path the popup statics are set before OnBugCollected is raised; the
            // collision path raises it first.
            PickupAnimation();
            JBEvent.OnBugCollected(id);
           
            
            Singleton<GameManager>.Instance._soundManager.PlaySFX(pickUpSfx);
            Singleton<GoogleAnalyticsHelper>.Instance.LogEvent("Gameplay", "PickupItem", itemName + " Pick", (long)-1);
           
        }
    }

    

    void OnCollisionEnter(Collision other)
    {

        Debug.Log("collided Treasure");

        if (other.gameObject.tag == "Player")
        {
            JBEvent.OnItemRemoved(this, new ItemRemovedArgs(itemName, Tag));
            Debug.Log("collided enter Treasure");
         

            Singleton<GoogleAnalyticsHelper>.Instance.LogEvent("Gameplay", "PickupItem", itemName + " Pick", (long)-1);

            Singleton<GameManager>.Instance._soundManager.PlaySFX(pickUpSfx);
            JBEvent.OnBugCollected(id);
            PickupAnimation();
        }
    }

    void PickupAnimation()
    {
       
        // These statics are shared by every pickup, so the last bug picked up overwrites them.
        BugCollectPopupManager.bugiconSprite = bugPopupIcon;
        BugCollectPopupManager.categoryValue = categoryValue;
        BugCollectPopupManager.nameValue = nameValue;

        if (hasAnimation)
        {
            treasureChest.SetActive(true);
       
            animator = GetComponentInChildren<Animator>();
            animator.SetTrigger("IsPickedUp");

            // Once reparented, the UI is no longer a child of the bug, so DestroyMe has to destroy
            // it separately.
            animationUi.transform.parent = GameObject.Find("Canvas").transform;

            // Reset because changing the parent keeps the world transform, which would carry the
            // bug's scale and position.
            animationUi.transform.localScale = Vector3.one;
            animationUi.transform.localPosition = Vector3.zero;
            animationUi.transform.rotation = Quaternion.identity;

            // Renderers and the collider are turned off instead of deactivating the object, because
            // the coroutine and Invoke need it active; without the collider it can't be picked up again.
            DisableRenderers();
            GetComponent<Collider>().enabled = false;

            StartCoroutine(ShowBugIcon());
        }
        else
        {
            // Unity delays Destroy until the frame ends, so the calls made after PickupAnimation
            // in the handlers still run.
            Destroy(gameObject);
        }



    }

    void DisableRenderers()
    {
        var meshRenders = GetComponentsInChildren<MeshRenderer>();

        for (int i = 0; i < meshRenders.Length; i++)
        {
            meshRenders[i].enabled = false;
        }
    }

    /// <summary>
    /// Timeline: one frame, a 1 s pause, then the icon scales and spins over 2 s. After a 3 s wait
    /// the UI shrinks over 1.5 s and DestroyMe runs, about 5.5 s in all.
    /// </summary>
    IEnumerator ShowBugIcon()
    {
        yield return new WaitForEndOfFrame();
        Debug.LogError("anim length:" + animator.GetCurrentAnimatorClipInfo(0).Length);
        yield return new WaitForSeconds(1f);

        glowBackground.SetActive(true);
        bugIcon.SetActive(true);
        glowForeground.SetActive(true);

        iTween.ScaleTo(bugScaleAnimationObject, Vector3.one, 2);
        iTween.RotateBy(bugScaleAnimationObject, new Vector3(0, 0, 3), 2);
        yield return new WaitForSeconds(3f);

        iTween.ScaleTo(animationUi, Vector3.zero, 1.5f);
        iTween.RotateBy(glowForeground, new Vector3(0, 0, -3), 1.5f);
        iTween.RotateBy(treasureChest, new Vector3(0, 0, -3), 1.5f);

        Invoke("DestroyMe", 1.5f);
    }

    void DestroyMe()
    {
        Destroy(animationUi);
        Destroy(gameObject);
    } 
}
