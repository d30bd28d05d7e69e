/*
 * Pairs a GameObject with its ActiveIfNeeded component. _animObj stays null until it is assigned.
 */
using UnityEngine;


public class StructGameObjRenderer
{
    public GameObject _gameObj;

    public ActiveIfNeeded _activeIfNeeded;

    public AnimationObj _animObj;
   
    public StructGameObjRenderer(GameObject obj, ActiveIfNeeded activeIfNeeded)
    {
        _gameObj = obj;
        _activeIfNeeded = activeIfNeeded;
    }

   
}
