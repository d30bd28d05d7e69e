/*
 * Holds one shared instance that finds the StateGame on GameObjectStateGame once, at static
 * initialization, and returns that reference.
 */
using UnityEngine;

public class RefStateGame
{
	private StateGame _refStateGame;
	private static readonly RefStateGame instance = new RefStateGame();

	public static RefStateGame Instance
	{
		get
		{
			return RefStateGame.instance;
		}
	}

	private RefStateGame()
	{
		this._refStateGame = GameObject.Find("GameObjectStateGame").GetComponent<StateGame>();
	}

	public StateGame getRefStateGame()
	{
		return this._refStateGame;
	}
}
