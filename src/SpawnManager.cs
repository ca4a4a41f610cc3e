using System.Linq;
using UnityEngine;
using FENRIREL.JB.Utils;

/// <summary>
/// Gives the scene's spawn points.
/// </summary>
public class SpawnManager : Singleton<SpawnManager>
{
    // Looked up on each call: the manager outlives scene loads, the points do not.
    public Transform[] playerSpawnPoints
    {
        get { return GameObject.FindGameObjectsWithTag(JBConstants.PLAYER_SPAWN_POINT_TAG).Select(point => point.transform).ToArray(); }
    }
}
