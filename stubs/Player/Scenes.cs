// The scenes and prefabs of the game, built in code as the Unity editor's scene files would hold
// them: each object with the components and field values the game's code looks up.
using System;
using UnityEngine;

public static partial class Scenes
{
	// Each part of the game registers its scenes and prefabs in its own file.
	static partial void RegisterMenus();
	static partial void RegisterLevels();
	static partial void RegisterPad();

	/// <summary>Makes a game object with the given components, under a parent if one is given.</summary>
	public static GameObject Make(string name, Transform parent, params Type[] components)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	public static void Register()
	{
		Engine.scenes["sceneMenu"] = () => Make("GameObjectMenu", null, typeof(Menu), typeof(DisplayAd));
		Engine.prefabs["UIHolder"] = () =>
		{
			GameObject holder = Make("UIHolder", null, typeof(GameObjectSurvive));
			Make("GameObject - textBack", holder.transform, typeof(UIToolkit));
			Make("GameObject - textFront", holder.transform, typeof(UIToolkit));
			return holder;
		};
		RegisterMenus();
		RegisterLevels();
		RegisterPad();
	}

	/// <summary>The boot scene: the persistent objects the game looks up by name.</summary>
	public static void Boot()
	{
		GameObject state = Make("GameObjectStateGame", null, typeof(StateGame), typeof(TestGame), typeof(MenuIntro), typeof(GameObjectSurvive));
		state.GetComponent<MenuIntro>().enabled = false;
		GameObject camRoot = Make("GameObjectTransformCamera", null, typeof(GameObjectSurvive));
		GameObject cam = Make("Main Camera", camRoot.transform, typeof(Camera), typeof(ScriptCamera), typeof(SoundMgr));
		cam.tag = "MainCamera";
		Make("CameraFront", cam.transform, typeof(Camera));
		Make("GameObjectServerPad", null, typeof(MasterServer), typeof(GameObjectSurvive));
		Make("GameObjectClientPad", null, typeof(MasterClient), typeof(GameObjectSurvive));
		GameObject loading = Make("GameObjectLoading", null, typeof(MenuLoadingLevel), typeof(GameObjectSurvive));
		loading.GetComponent<MenuLoadingLevel>().enabled = false;
	}
}
