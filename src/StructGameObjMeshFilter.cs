/*
 * Pairs a GameObject with the renderers of the given mesh filters. The renderers are captured once
 * in the constructor, so enableAllMeshFilter can turn them all back on without searching the
 * hierarchy again. Throws if the array is null.
 */
using UnityEngine;


public class StructGameObjMeshFilter
{
    public GameObject _gameObj;

    public Renderer[] _rendererFilter;

    public StructGameObjMeshFilter(GameObject obj, MeshFilter[] arrayMeshFilter)
    {
        _gameObj = obj;
        _rendererFilter = new Renderer[arrayMeshFilter.Length];
        for (int i = 0; i < arrayMeshFilter.Length; i++ )
        {
            _rendererFilter[i] = arrayMeshFilter[i].renderer;
        }
    }
    public void enableAllMeshFilter()
    {
        for (int i = 0; i < _rendererFilter.Length; i++)
        {
            _rendererFilter[i].enabled = true;
        }
    }
}
