// The scenes of the pad mode, built in code as the Unity editor's scene files would hold them:
// the phone's pairing screen, its pad screen, and the two-player screens the pad flow loads.
using UnityEngine;

public static partial class Scenes
{
	static partial void RegisterPad()
	{
		Engine.scenes["sceneChoiceServer"] = () => Make("GameObjectMenuDornezaPad", null, typeof(MenuDornezaPadMobile));
		Engine.scenes["sceneDornezaPad"] = () => Make("GameObjectControlDornezaPad", null, typeof(ControlDornezaPad));
		Engine.scenes["sceneChoosePersoMulti"] = () => Make("GameObjectChoosePersoMulti", null, typeof(MenuChoosePersoMulti));
		Engine.scenes["sceneDornezaPadHost"] = () => Make("GameObjectMenuDornezaPadHost", null, typeof(MenuDornezaPadHost));
	}
}
