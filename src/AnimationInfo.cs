/*
 * Holds a fixed table of animation frame counts keyed by model resource path. The private
 * constructor fills it once, and the static Instance singleton gives access to it.
 */
using System.Collections.Generic;


public class AnimationInfo
{
	public Dictionary<string,int> listNbFrameAnimation;

	private AnimationInfo ()
	{
		listNbFrameAnimation = new Dictionary<string, int>();
		definieFrameForObj("Models/Objects/Enemies/Enemy_1_A",50);
		definieFrameForObj("Models/Objects/Enemies/Enemy_1_B",150);
		definieFrameForObj("Models/Objects/Enemies/Enemy_1_C",150);

		definieFrameForObj("Models/Objects/Enemies/Enemy_2_A",20);
		definieFrameForObj("Models/Objects/Enemies/Enemy_2_B",40);
		definieFrameForObj("Models/Objects/Enemies/Enemy_2_C",40);
		definieFrameForObj("Models/Objects/Enemies/Enemy_2_D",40);

	}

	private static readonly AnimationInfo instance = new AnimationInfo();

	/// <summary>
	/// Dictionary.Add throws on a duplicate path.
	/// </summary>
	private void definieFrameForObj(string obj, int nbFrame)
	{
		listNbFrameAnimation.Add(obj, nbFrame);
	}

	/// <summary>
	/// Throws KeyNotFoundException for a path not registered in the constructor.
	/// </summary>
	public int getNbFrameForObj(string path)
	{
		return listNbFrameAnimation[path];
	}

	public static AnimationInfo Instance
	{
		get
		{
			return instance;
		}
	}
	
	
}
