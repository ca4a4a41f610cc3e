/*
 * Holds sleep and awake transforms, an index and a camera for other scripts.
 */
using UnityEngine;

public class SleepingArea : MonoBehaviour
{
    public Transform sleepTransform;
    public Transform awakeTransform;

    public int indexInTransformArray;

    public Camera _camera;
}
