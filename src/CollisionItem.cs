using UnityEngine;

//Effectue l'interaction avec les items en arrivant dessus
public class CollisionItem : MonoBehaviour
{
	//Script du player
	public Player _scriptPlayer;

	/// <summary>
	/// _scriptPlayer must be set in the inspector. Every trigger is passed on, whatever its layer.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		//Gere le ramassage de l'item
		_scriptPlayer.collideItem (other.gameObject.layer, other.gameObject);
	}
}
