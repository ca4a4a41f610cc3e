using UnityEngine;
using FENRIREL.JB.Utils.Helper;

/// <summary>
/// Carries no logic; both Unity callbacks are empty.
/// </summary>
public class CameraManager : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
