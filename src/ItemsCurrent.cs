/*
 * Keeps one shared record of player J1's active items as MAGNET, STAR or DELTAPLANE codes, plus a
 * blink flag. reset clears both.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemsCurrent{
	
	public static readonly int MAGNET = 1;
	public static readonly int STAR = 2;
	public static readonly int DELTAPLANE = 3;
	
	private bool clignoteItemJ1 = false;
	private List<int> listItemCurrentJ1 = null;

	private ItemsCurrent()
	{
		// The 2 is only the starting capacity; addItemJ1 accepts any number of items, duplicates
		// included.
		listItemCurrentJ1 = new List<int>(2);
	}
	
	private static readonly ItemsCurrent instance = new ItemsCurrent();

	public List<int> getListItemJ1()
	{
		// Returns the live list, so changes made by a caller change the shared state.
		return listItemCurrentJ1;
	}

	public bool getClignoteItemJ1()
	{
		return clignoteItemJ1;
	}

	public void setClignoteItemJ1(bool b)
	{
		this.clignoteItemJ1 = b;
	}

	public void reset()
	{
		clignoteItemJ1 = false;
		listItemCurrentJ1.Clear();
	}

	public int getFirstItemJ1()
	{
		// Returns -1 when there is no active item, because none of the item codes is negative.
		if(listItemCurrentJ1.Count == 0)return -1;
		return listItemCurrentJ1[0];
	}

	public void addItemJ1(int item)
	{
		listItemCurrentJ1.Add(item);
	}

	public void removeItem(int item)
	{
		listItemCurrentJ1.Remove(item);
	}

	public static ItemsCurrent Instance
	{
		get
		{
			return instance;
		}
	}
}
