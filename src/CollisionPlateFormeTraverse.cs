using UnityEngine;
using System.Collections.Generic;

public class CollisionPlateFormeTraverse : MonoBehaviour
{
	private Player _refPlayer;
	private List<GameObject> listGameObj;
	private BoxCollider _box;

	void Awake() {
		this._box 		 = GetComponent<BoxCollider> ();
	}

	// Use this for initialization
	void Start()
	{
		this.listGameObj = new List<GameObject>(3);
		// The Player component must be on the parent object.
		this._refPlayer	 = transform.parent.gameObject.GetComponent<Player> ();
	}

	public void desactiveCollider() {
		this._box.enabled = false;
		// Both may still be null if this runs before Start.
		if (this.listGameObj != null) {
			this.listGameObj.Clear ();
		}
		if(this._refPlayer != null) {
			_refPlayer.activeCollider ();
			this._refPlayer.stopDisplayInFront ();
		}
	}

	public void activeCollider() {
		this._box.enabled = true;
	}

	void OnTriggerEnter(Collider other)
	{
		//On verifie si c'est une plateforme traversable (layer 29 ou 25)
		if (other.gameObject.layer == 29 || other.gameObject.layer == 25) {
			//On enregistre la plateforme dans la liste
			this.listGameObj.Add(other.gameObject);
			//On desactive le capsule collider et on active le bouton pour avancer devant
			this._refPlayer.desactiveCollider ();
			this._refPlayer.displayInFront ();
		}
	}

	/// <summary>
	/// Re-applied on every physics step inside the platform, so the player's collider stays off
	/// even if it was re-enabled meanwhile.
	/// </summary>
	void OnTriggerStay(Collider other) 
	{ 
		//On verifie si c'est une plateforme traversable (layer 29 ou 25)
		if (other.gameObject.layer == 29 || other.gameObject.layer == 25) {
			//On desactive le capsule collider (on peut le reactiver lorsqu'on sort de la collision)
			this._refPlayer.desactiveCollider ();
			this._refPlayer.displayInFront ();
		} 
	}

	void OnTriggerExit(Collider other)
	{
		//On verifie si c'est une plateforme traversable (layer 29 ou 25)
		if(other.gameObject.layer == 29 || other.gameObject.layer == 25) {
			//On vérifie si il est toujours sur une autre plateforme
			if(this.listGameObj.Contains(other.gameObject)) {
				//On le supprime de la liste
				this.listGameObj.Remove(other.gameObject);
			}
		}
		//Si on est plus sur aucunes plateformes
		if(listGameObj.Count == 0) {
			//On peux reactiver le capsule collider
			this._refPlayer.activeCollider ();
			//On masque le bouton pour les plateformes traversable
			this._refPlayer.stopDisplayInFront ();
		}
	}

}
