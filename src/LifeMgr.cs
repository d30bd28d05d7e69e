/*
 * Stores one static life counter: one life in one-player mode and five in two-player mode.
 * decrLife does not stop at zero.
 */
using UnityEngine;

public class LifeMgr
{
	public LifeMgr()
	{
	}

	private static int nbLife = 1;

	public static void initLife1Joueur()
	{
		nbLife = 1;
	}

	public static void initLife2Joueur()
	{
		nbLife = 5;
	}

	public static void decrLife()
	{
		nbLife--;
	}

	public static int getNbLife()
	{
		return nbLife;
	}
}
