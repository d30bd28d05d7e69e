/*
 * Describes one store entry, and building an entry also creates its 3D model in the scene. The
 * constructor keeps the strings and prices, then loads and instantiates the model from Resources.
 * It can also swap the model's texture, and it can push the model far from the origin. The bought
 * flag lives only here until setIsBought is asked to mirror it into DataPlayer.
 */
using UnityEngine;

public class Item
{
    private string _pathModel;
    private string _titre;
    private string _description;
    private string _price;
    private int _priceInt;
    private bool _isPerso;

    private Transform myTransform;
    private bool isBought = false;

    public Item(string pathModel, string titre, string description, string price, int priceInt, string pathMaterial, Vector3 rotation, bool hide, bool isPerso)
    {
        _pathModel = pathModel;
        _titre = titre;
        _description = description;
        _price = price;
        _priceInt=priceInt;
        _isPerso = isPerso;

        // The resource path is the prefix glued onto the given path. For example, "LOW" +
        // "/Models/Objects/Juky/JUKY_MENU_GAME" on iPhone or Android, otherwise the same path
        // after "HIGH".
        string prefixe = "HIGH";
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            prefixe = "LOW";
        }
        GameObject _myGO = (GameObject)Object.Instantiate(Resources.Load(prefixe + pathModel), Vector3.zero, Quaternion.Euler(rotation));
        myTransform = _myGO.transform;

        // Only non-perso items are shrunk to 80 percent; perso models keep their prefab scale.
        if (!isPerso)
        {
            myTransform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        }

        if (pathMaterial != null)
        {
            // Reading .material gives this renderer its own material instance. So Juky 2's texture
            // swap does not change the first Juky, even though both come from the same model.
            _myGO.GetComponentInChildren<Renderer>().material.mainTexture = Resources.Load(prefixe + pathMaterial) as Texture;
        }

        if (hide)
        {
            // Hidden models are parked at -9999 on every axis. The store later moves the one it
            // shows to the origin.
            myTransform.position = new Vector3(-9999.0f, -9999.0f, -9999.0f);
        }

        isBought = false;
    }

    /// <summary>
    /// When majDataPlayer is false, the flag changes only in memory. When it is true, DataPlayer
    /// also records it under idItemInArray, which must be this item's index in the manager's list.
    /// </summary>
    public void setIsBought(bool bought, bool majDataPlayer, int idItemInArray)
    {
        isBought = bought;

        if (majDataPlayer)
        {
            DataPlayer.Instance.setItemBougth(isBought, idItemInArray);
        }
    }

    public string getPathModel()
    {
        return _pathModel;
    }

    public string getTitle()
    {
        return _titre;
    }

    public string getDescription()
    {
        return _description;
    }

    public string getPrice()
    {
        return _price;
    }

    public int getPriceInt()
    {
        return _priceInt;
    }

    public bool getIsBought()
    {
        return isBought;
    }

    public bool getIsPerso()
    {
        return _isPerso;
    }

    public Transform getTransform()
    {
        return myTransform;
    }
}
