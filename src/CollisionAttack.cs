using UnityEngine;

//Script du collider lors de l'attaque des ennemis
public class CollisionAttack : MonoBehaviour
{
    //Script du player
  public Player _scriptPlayer;

	/// <summary>
	/// _scriptPlayer must be assigned in the inspector, because it is never looked up here.
	/// </summary>
	void OnTriggerEnter(Collider other)
    {
		//Appel de la methode du player pour savoir si on a recu les degats ou on les a infliges
		_scriptPlayer.collisionSideEnnemi(other.gameObject);
	}
}
