// Stand-in for Easy Touch Controls' ETCJoystick: the on-screen joystick, only its activated flag.
using UnityEngine;

public class ETCJoystick : MonoBehaviour
{
    public bool activated = true;
}
