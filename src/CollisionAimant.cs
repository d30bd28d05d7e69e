using UnityEngine;
using System.Collections.Generic;

public class CollisionAimant : MonoBehaviour
{
  private Transform myTransform;
  private List<Transform> listBananeTransform;

  private BoxCollider colliderBox;

  void Awake(){
    colliderBox = GetComponent<BoxCollider>();
  }
  
  // Use this for initialization
  void Start ()
  {
    listBananeTransform = new List<Transform> (20);
    myTransform = transform;
  }

  public void desactiveCollider() {
    colliderBox.enabled = false;
  }

  public void activeCollider() {
    colliderBox.enabled = true;
  }

	// Update is called once per frame
	void Update ()
	{
    // Destroyed bananas (null in Unity) and those past x -50 are dropped. i-- revisits the index
    // that RemoveAt shifted down.
    for(int i = 0; i < listBananeTransform.Count; i++) {
      if(listBananeTransform[i] == null || listBananeTransform[i].position.x < -50) {
        listBananeTransform.RemoveAt(i);
        i--;
        continue;
      }
      moveBanane(listBananeTransform[i]);
    }
	}

	//Enregistre les banane qui entrent dans la zone de collision
	void OnTriggerEnter(Collider other)
	{
    GameObject obj = other.gameObject;
    //Si c'est une banane
    if(EnumTagObject.isBananeNormal(obj.layer) || EnumTagObject.isBananeSuper(obj.layer)) {
      //Ajout a la liste
      listBananeTransform.Add(obj.transform.parent);
    }
	}

  //Deplace les bananes deja dans la zone
  void moveBanane(Transform trans) {
    Vector3 posAimantForward = myTransform.position;
    // The step is proportional to the remaining distance, so the pull eases off near the magnet,
    // while incrSpeed raises the speed every frame.
    Vector3 dif = posAimantForward - trans.position;

    SpeedBanane speedLocal = trans.gameObject.GetComponent<SpeedBanane>();
    //Deplacement
    trans.Translate(dif * speedLocal.getCurrentSpeed() * Time.deltaTime, Space.World);
    //Accelerer la vitesse de la banane
    speedLocal.incrSpeed();
  }

}
