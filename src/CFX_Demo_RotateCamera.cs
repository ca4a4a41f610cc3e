/*
 * Orbits this object around the vertical axis through rotationCenter at speed degrees per second
 * while the shared static flag is set.
 */
using UnityEngine;

public class CFX_Demo_RotateCamera : MonoBehaviour
{
    /// <summary>
    /// Static, so one flag pauses or resumes every instance at once.
    /// </summary>
    public static bool rotating = true;

    public Transform rotationCenter;
    public float speed = 30;

    void Update ()
	{
		if (rotating)
			transform.RotateAround(rotationCenter.position, Vector3.up, speed * Time.deltaTime);
	}
}
