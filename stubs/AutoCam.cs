// Stand-in for Unity Standard Assets' AutoCam (follow camera rig): a plain behaviour the player enables and disables.
using UnityEngine;

namespace UnityStandardAssets.Cameras
{
    public class AutoCam : MonoBehaviour
    {
    }
}
