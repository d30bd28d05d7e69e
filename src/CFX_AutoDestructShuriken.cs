using UnityEngine;
using System.Collections;

/// <summary>
/// Place this script on the root of an object to destroy the object when the particles have died.
/// </summary>
[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
	public bool OnlyDeactivate;
	
	private void Start()
	{
		StartCoroutine("CheckIfAlive");
	}
	
	private IEnumerator CheckIfAlive ()
	{
		while(true)
		{
			// Polling every half second means removal can trail the last particle by up to 0.5s.
			yield return new WaitForSeconds(0.5f);
			// Passing true counts child particle systems too.
			if(!particleSystem.IsAlive(true))
			{
				if(OnlyDeactivate)
					gameObject.SetActiveRecursively(false);
				else
					Object.Destroy(gameObject);
				break;
			}
		}
	}
}
