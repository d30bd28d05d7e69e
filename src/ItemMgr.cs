/*
 * Holds the fixed store catalogue and creates every Item, and therefore every model, as soon as an
 * ItemMgr is built. The constructor then copies the saved bought flags from DataPlayer by array
 * index. Callers reach items, their transforms and the count by that same index, so the array
 * order is what ties an Item to its saved purchase.
 */
using UnityEngine;

public class ItemMgr
{
    /// <summary>
    /// The array order is the save key: DataPlayer reads and writes bought flags by position.
    /// Reordering or inserting entries shifts purchases onto other items. The store also treats
    /// index 0 (Juky) and index 11 (Laika) as the two starter characters. Only entry 0 is built
    /// with hide false, so it alone starts at the origin, and all sixteen models exist at once.
    /// </summary>
    private Item[] lstItem = new Item[]
    {   
        new Item("/Models/Objects/Juky/JUKY_MENU_GAME", "Juky", "The post apocalyptic Monkey", "20.000", 20000, null, new Vector3(0.0f, 270.0f, 0.0f), false,true),
        new Item("/Models/Objects/Items/Item_1_B_Banane_WM", "Double Bananaz", "This Bananaz count 2", "1.000", 1000, null, new Vector3(0.0f, 270.0f, 0.0f), true,false),
        new Item("/Models/Objects/Items/Item_1_C_Banane_WM", "Triple Bananaz", "This Bananaz count 3", "2.000", 2000, null, new Vector3(0.0f, 270.0f, 0.0f), true,false),
        new Item("/Models/Objects/Items/Item_2_B_SuperBanane_WM", "Double Medals", "Count as 2 Medals = 10Bz", "1.500", 1500, null, new Vector3(0.0f, 270.0f, 0.0f), true,false),
        new Item("/Models/Objects/Items/Item_2_C_SuperBanane_WM", "Triple Medals", "Count as 3 Medals = 15Bz", "3.000", 3000, null, new Vector3(0.0f, 270.0f, 0.0f), true,false),
        new Item("/Models/Objects/Items/Item_4_B_Magnet_WM", "Super Magnet","Last longer","2.000",2000, null, new Vector3(0.0f,270.0f,0.0f), true,false),
        new Item("/Models/Objects/Items/Item_4_C_Magnet_WM", "Mega Magnet","Last even longer","4.000",4000, null, new Vector3(0.0f,270.0f,0.0f), true,false),
        new Item("/Models/Objects/Items/Item_3_B_Star_WM", "Super Star","Mega longer","2.500",2500, null, new Vector3(0.0f,270.0f,0.0f), true,false),
        new Item("/Models/Objects/Items/Item_3_C_Star_WM", "Mega Star","Last even longer","5.000",5000, null, new Vector3(0.0f,270.0f,0.0f), true,false),
        new Item("/Models/Objects/Items/Item_5_B_Deltaplane_WM", "Super Hang-Glider","Last longer","3.000",3000, null, new Vector3(0.0f,270.0f,0.0f), true,false),
        new Item("/Models/Objects/Items/Item_5_C_Deltaplane_WM", "Mega Hang-Glider","Last even longer","6.000",6000, null, new Vector3(0.0f,270.0f,0.0f), true,false),
        new Item("/Models/Objects/Jukette/JUKETTE_MENU_GAME", "Laika", "The cutest survivor on earth", "20.000", 20000, null, new Vector3(0.0f, 270.0f, 0.0f), true,true),
        new Item("/Models/Objects/Juky/JUKY_MENU_GAME", "Juky 2", "Juky went shopping", "20.000", 20000, "/Models/Objects/Juky/Texture_Juky_2", new Vector3(0.0f, 270.0f, 0.0f), true,true),
        new Item("/Models/Objects/Jukette/JUKETTE_MENU_GAME", "Laika 2", "Laika went shopping", "20.000", 20000, "/Models/Objects/Jukette/Texture_Jukette_2", new Vector3(0.0f, 270.0f, 0.0f), true,true),
        new Item("/Models/Objects/Juky/JUKY_MENU_GAME", "Juky 3", "Juky went back shopping", "20.000", 20000, "/Models/Objects/Juky/Texture_Juky_3", new Vector3(0.0f, 270.0f, 0.0f), true,true),
        new Item("/Models/Objects/Jukette/JUKETTE_MENU_GAME", "Laika 3", "Laika went back shopping", "20.000", 20000, "/Models/Objects/Jukette/Texture_Jukette_3", new Vector3(0.0f, 270.0f, 0.0f), true,true)
    };
    
    /// <summary>
    /// These numbers match the positions in lstItem, for example 5 is Super Magnet and 10 is Mega
    /// Hang-Glider. Keep them in step if the array changes.
    /// </summary>
    public static int BANANE_1_B = 1;
    public static int BANANE_1_C = 2;
    public static int SUPER_BANANE_1_B = 3;
    public static int SUPER_BANANE_1_C = 4;
    public static int MAGNET_1_B = 5;
    public static int MAGNET_1_C = 6;
    public static int STAR_1_B = 7;
    public static int STAR_1_C = 8;
    public static int DELTAPLANE_B = 9;
    public static int DELTAPLANE_C = 10;

    /// <summary>
    /// Bought flags start false in each Item, so this only raises those DataPlayer reports as
    /// bought. It passes false so that restoring the state does not write it back to DataPlayer.
    /// </summary>
    public ItemMgr( )
    {
        DataPlayer dt = DataPlayer.Instance;
        for (int i = 0; i < lstItem.Length; ++i)
        {
            // Init isbought?
            if (dt.itemIsBought(i))
            {
                lstItem[i].setIsBought(true, false,i);
            }
        }
    }

    /// <summary>
    /// There is no range check, so an index outside 0..getCountItem()-1 throws
    /// IndexOutOfRangeException.
    /// </summary>
    public Item getItem( int ind )
    {
        return lstItem[ind];
    }

    public Transform getItemTransform(int ind)
    {
        return lstItem[ind].getTransform( );
    }

    public int getCountItem()
    {
        return lstItem.Length;
    }
}
