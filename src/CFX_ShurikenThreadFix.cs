using UnityEngine;
using System.Collections;

/// <summary>
/// Helper script for making thread fixed Shuriken Particles work.
/// Emission of all ParticleSystems in the child objects is disabled on Awake
/// and enabled again one frame later, playing each system.
/// </summary>
public class CFX_ShurikenThreadFix : MonoBehaviour
{
	private ParticleSystem[] systems; // All ParticleSystems in child objects.
	
	private void Awake()
	{
		systems = GetComponentsInChildren<ParticleSystem>(); // Retrieve all ParticleSystems
		foreach (ParticleSystem system in systems) // Loop through all ParticleSystems
		{
			// Emission stays off from Awake until one frame has passed.
			system.enableEmission = false; // Disable emission
		}
		StartCoroutine("WaitFrame");
	}
	
	private IEnumerator WaitFrame ()
	{
		// Only the systems found in Awake are restarted; children added later are left as they
		// are.
		yield return null;
		foreach (ParticleSystem ps in systems) // Loop through all ParticleSystems
		{
			ps.enableEmission = true; // Enable emission
			ps.Play(true); //play particle system and all children
		}
	}
}
