// The menus reached from the main menu: store, level menu, stats, options and buy coins, with the
// prefabs the store loads (its turntable and the item models), as the Unity scenes held them.
using UnityEngine;

public static partial class Scenes
{
	static partial void RegisterMenus()
	{
		Engine.scenes["sceneStore"] = () => Make("GameObjectMenuStore", null, typeof(MenuStore));
		Engine.scenes["sceneMenuBuyCoins"] = () => Make("GameObjectMenuBuyCoins", null, typeof(MenuBuyCoins));
		Engine.scenes["sceneMenuLevel"] = () => Make("GameObjectMenuLevel", null, typeof(MenuLevel));
		Engine.scenes["sceneMenuStat"] = () => Make("GameObjectMenuStat", null, typeof(MenuStats));
		Engine.scenes["sceneOption"] = () => Make("GameObjectMenuOption", null, typeof(MenuOption));

		Engine.prefabs["Store/STORE"] = () => Model("STORE");
		foreach (string model in new[] { "Juky/JUKY_MENU_GAME", "Jukette/JUKETTE_MENU_GAME",
			"Items/Item_1_B_Banane_WM", "Items/Item_1_C_Banane_WM", "Items/Item_2_B_SuperBanane_WM", "Items/Item_2_C_SuperBanane_WM",
			"Items/Item_4_B_Magnet_WM", "Items/Item_4_C_Magnet_WM", "Items/Item_3_B_Star_WM", "Items/Item_3_C_Star_WM",
			"Items/Item_5_B_Deltaplane_WM", "Items/Item_5_C_Deltaplane_WM" })
		{
			string name = model.Substring(model.IndexOf('/') + 1);
			Engine.prefabs["LOW/Models/Objects/" + model] = () => Model(name);
		}
	}

	/// <summary>A model: a root with its mesh as a child that has a renderer (the store swaps its texture).</summary>
	static GameObject Model(string name)
	{
		GameObject root = Make(name, null);
		Make("mesh", root.transform, typeof(MeshFilter), typeof(MeshRenderer));
		return root;
	}
}
