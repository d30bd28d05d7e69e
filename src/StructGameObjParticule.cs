/*
 * Bundles a GameObject with its cached transform and a particle system supplied by the caller.
 */
using UnityEngine;


public class StructGameObjParticule
{
    public GameObject _gameObj;

    public Transform _transform;

    public ParticleSystem _particleSystem;
    
    public StructGameObjParticule(GameObject gameObj, ParticleSystem particleSystem)
    {
        _gameObj = gameObj;
        _transform = _gameObj.transform;
        _particleSystem = particleSystem;
    }

   
}
