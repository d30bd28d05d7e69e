/// <summary>
/// Holds fixed integer values as static read-only fields, grouped by tier: items 3, 4 and 5 each
/// get 20, 50 and 100, enemy 1 gets 100, 200 and 500, and enemy 2 gets 100, 200, 200 and 500.
/// </summary>
public class BonusItem
{
	public BonusItem() {}

	/* BONUS ITEM */
	public readonly static int item_3_A = 20;
	public readonly static int item_3_B = 50;
	public readonly static int item_3_C = 100;
	
	public readonly static int item_4_A = 20;
	public readonly static int item_4_B = 50;
	public readonly static int item_4_C = 100;
	
	public readonly static int item_5_A = 20;
	public readonly static int item_5_B = 50;
	public readonly static int item_5_C = 100;
	
	/* BONUS ENNEMY */
	public readonly static int enemy_1_A = 100;
	public readonly static int enemy_1_B = 200;
	public readonly static int enemy_1_C = 500;
	
	public readonly static int enemy_2_A = 100;
	public readonly static int enemy_2_B = 200;
	public readonly static int enemy_2_C = 200;
	public readonly static int enemy_2_D = 500;
}
