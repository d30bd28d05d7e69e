/*
 * Maps Unity layer numbers to game object kinds and classifies a layer with range checks. Each
 * family (BANANE, SUPER_BANANE, STAR, MAGNET, RESSORT, DELTAPLANE) is tested as an inclusive span
 * from its first constant to its last, so the predicates only work while these constants stay
 * consecutive and in this order.
 */
using UnityEngine;

public class EnumTagObject
{
	public const int LAYER_ENEMY = 8;
	public const int LAYER_BANANE_A = 9;
	public const int LAYER_BANANE_B = 10;
	public const int LAYER_BANANE_C = 11;
	public const int LAYER_SUPER_BANANE_A = 12;
	public const int LAYER_SUPER_BANANE_B = 13;
	public const int LAYER_SUPER_BANANE_C = 14;
	public const int LAYER_SUPER_BANANE_D = 15;
	public const int LAYER_STAR_A = 16;
	public const int LAYER_STAR_B = 17;
	public const int LAYER_STAR_C = 18;
	public const int LAYER_MAGNET_A = 19;
	public const int LAYER_MAGNET_B = 20;
	public const int LAYER_MAGNET_C = 21;
	public const int LAYER_RESSORT_A = 22;
	public const int LAYER_RESSORT_B = 23;
	public const int LAYER_RESSORT_C = 24;
	/// <summary>
	/// This value falls inside the item span, which is why isItem has to exclude it by name.
	/// </summary>
	public const int LAYER_STONE_LVL_4 = 25;
	public const int LAYER_DELTAPLANE_A = 26;
	public const int LAYER_DELTAPLANE_B = 27;
	public const int LAYER_DELTAPLANE_C = 28;
	public const int LAYER_PLATEFORME_TRAVERSE = 29;
	public EnumTagObject()
	{
	}

	public static bool isItem(int layerItem)
	{
		// Accepts 9 to 28 except 25, because the enemy layer 8 and layer 29 are exclusive bounds:
		// 25 gives false, 26 gives true and 29 gives false.
		return (layerItem > LAYER_ENEMY && layerItem != LAYER_STONE_LVL_4 && layerItem < LAYER_PLATEFORME_TRAVERSE);
	}

	public static bool isRessort(int layerItem)
	{
		return (layerItem >= LAYER_RESSORT_A && layerItem <= LAYER_RESSORT_C);
	}

	public static bool isBananeNormal(int layerItem)
	{
		return (layerItem >= LAYER_BANANE_A && layerItem <= LAYER_BANANE_C);
	}

	public static bool isBananeSuper(int layerItem)
	{
		return (layerItem >= LAYER_SUPER_BANANE_A && layerItem <= LAYER_SUPER_BANANE_D);
	}

	public static bool isStar(int layerItem)
	{
		return (layerItem >= LAYER_STAR_A && layerItem <= LAYER_STAR_C);
	}

	public static bool isDeltaplane(int layerItem)
	{
		return (layerItem >= LAYER_DELTAPLANE_A && layerItem <= LAYER_DELTAPLANE_C);
	}

	public static bool isMagnet(int layerItem)
	{
		return (layerItem >= LAYER_MAGNET_A && layerItem <= LAYER_MAGNET_C);
	}

}
