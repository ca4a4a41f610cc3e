// Stand-in for Unity Standard Assets' image effects (VignetteAndChromaticAberration, Twirl, SepiaTone): plain behaviours switched on and off.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class VignetteAndChromaticAberration : MonoBehaviour
    {
    }

    public class Twirl : MonoBehaviour
    {
    }

    public class SepiaTone : MonoBehaviour
    {
    }
}
