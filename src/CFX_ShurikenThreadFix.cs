/*
 * Restarts every child particle system one frame after enabling by turning emission off, then
 * turning it back on and playing each system with its children.
 */
using UnityEngine;
using System.Collections;

public class CFX_ShurikenThreadFix : MonoBehaviour {

	private ParticleSystem[] systems;

	void OnEnable()
	{
		systems = GetComponentsInChildren<ParticleSystem>();
		foreach(ParticleSystem ps in systems)
		{
			ps.enableEmission = false;
		}
		// The coroutine is started by its name, so renaming WaitFrame breaks this call.
		StartCoroutine("WaitFrame");
	}


	IEnumerator WaitFrame()
	{
		yield return null;

		foreach(ParticleSystem ps in systems)
		{
			ps.enableEmission = true;
			ps.Play(true);
		}
	}

}
