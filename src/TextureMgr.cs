/*
 * Keeps a process-wide cache of textures loaded from Resources by path, reached through Instance.
 * getTexture returns the cached texture or loads and caches it on first use. cachedTextureBase
 * preloads two menu backgrounds from the LOW folder on iOS and Android and from HIGH elsewhere.
 */
using System.Collections.Generic;
using UnityEngine;
using System;


public class TextureMgr
{
    private static readonly TextureMgr instance = new TextureMgr();

    private Dictionary<string, Texture> listTextureGUI;

    private Texture cachedTexture(string path)
    {
        Texture texture = Resources.Load(path) as Texture;
        // Dictionary.Add throws on a duplicate path, so this must only be called for uncached
        // paths. Calling cachedTextureBase twice throws. A failed load caches null, and later
        // getTexture calls return that null without retrying.
        listTextureGUI.Add(path, texture);
        return texture;
    }

    public void cachedTextureBase()
    {
        String path = "HIGH";
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            path = "LOW";
        }

        cachedTexture(path + "/ImgGUI/Background_Menu_Landscape");
        cachedTexture(path + "/ImgGUI/Background_Leaves");
    }

    private TextureMgr()
    {
        listTextureGUI = new Dictionary<string, Texture>();
       
    }

    public Texture getTexture(string path)
    {
        Texture texture;
        bool isGet = listTextureGUI.TryGetValue(path, out texture);
        if (isGet)
            return texture;
        else
        {
            return cachedTexture(path);
        }
    }

    public void deleteAllTexture()
    {
        listTextureGUI.Clear();
        // Forces a managed collection once the cache has dropped its references.
        GC.Collect();

    }

    public static TextureMgr Instance
    {
        get
        {
            return instance;
        }
    }


}
