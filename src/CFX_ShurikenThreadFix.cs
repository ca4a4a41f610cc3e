using UnityEngine;
using System.Collections;

//Attach to module prefab if any emitters are destroyed due to Unity thread timing issues.
public class CFX_ShurikenThreadFix : MonoBehaviour {
	private ParticleSystem[] systems;

	/// <summary>
	/// Emission is held off for one frame, then all child systems restart together.
	/// </summary>
	void OnEnable()
	{
		systems = GetComponentsInChildren<ParticleSystem>();

		foreach (ParticleSystem ps in systems)
		{
			ps.enableEmission = false;
		}

		StartCoroutine("WaitFrame");
	}

	IEnumerator WaitFrame()
	{
        // Waits exactly one frame.
        yield return null;
		
		foreach (ParticleSystem ps in systems)
		{
			ps.enableEmission = true;
			ps.Play(true);
		}
    }
}
