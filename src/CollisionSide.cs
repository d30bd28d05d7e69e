using UnityEngine;

public class CollisionSide : MonoBehaviour
{
  public bool hasCollisionSide;//true si le player a une collision sur le coté droit
  /// <summary>
  /// Two-step latch: FixedUpdate arms this flag, and a trigger event disarms it. If no event
  /// arrives before the next FixedUpdate, hasCollisionSide drops to false. Items and springs never
  /// set it.
  /// </summary>
  private bool noCollisionSideNextUpdate;//true si on veut passer hasCollisionSide a false si il n'y a plus de collision au prochain update

  //Quand il y a une collision
  void OnTriggerStay(Collider other)
  {
    //Si n'est pas un item
    if (!EnumTagObject.isItem(other.gameObject.layer) && !EnumTagObject.isRessort(other.gameObject.layer))
    {
      hasCollisionSide = true;
      noCollisionSideNextUpdate = false;
    }
  }

  void OnTriggerEnter(Collider other)
  {
    //Si n'est pas un item
    int layer = other.gameObject.layer;
    if (!EnumTagObject.isItem(layer) && !EnumTagObject.isRessort(layer))
    {
      hasCollisionSide = true;
      noCollisionSideNextUpdate = false;
    }
  }

  //Quand il n'y a plus de collision
  void FixedUpdate()
  {
    //Si noCollisionSideNextUpdate est a true on dit qu'il n'y a plus de collision
    if (noCollisionSideNextUpdate) {
      noCollisionSideNextUpdate = false;
      hasCollisionSide = false;
    }
    //Si il y a une collision et que l'on l'a pas dit au prochain update on passe le bool a true
    if (hasCollisionSide && !noCollisionSideNextUpdate) {
      noCollisionSideNextUpdate = true;
    }
  }

  public bool getHasCollisionSide() {
    return hasCollisionSide;
  }

}
