// The level scenes (sceneLevel0..3, sceneLoadingMenu) and the prefabs a level loads, built in code
// as the editor's scene and prefab files would hold them: each object with the components and the
// field values the game's code reads. Sizes: the ground's top is at y 2 and a lane is 2 wide.
using System;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>The attack sensor's layer: in the project's collision matrix it meets enemies only.</summary>
	const int AttackLayer = 30;

	static partial void RegisterLevels()
	{
		for (int layer = 0; layer < 32; layer++)
			if (layer != EnumTagObject.LAYER_ENEMY) Physics.IgnoreLayerCollision(AttackLayer, layer);
		Engine.scenes["sceneLoadingMenu"] = () => { };
		Type[] scripts = { typeof(ScriptLevel0), typeof(ScriptLevel1), typeof(ScriptLevel2), typeof(ScriptLevel3) };
		for (int n = 0; n < 4; n++)
		{
			int level = n;
			Engine.scenes["sceneLevel" + level] = () =>
			{
				Make("GameObjectLevelReader", null, typeof(LevelReaderMgr));
				GameObject translate = Make("GameObjectTranslateLevel", null);
				GameObject launch = Make("GameObjectLaunchLevel", null, typeof(LaunchLevel), scripts[level]);
				launch.GetComponent<LaunchLevel>().nameLevel = "Level" + level;
				scripts[level].GetField("objTranslate").SetValue(launch.GetComponent(scripts[level]), translate.transform);
			};
		}
		RegisterPlayer();
		RegisterLevelObjects();
	}

	static GameObject Box(string name, Transform parent, Vector3 center, Vector3 size, bool trigger, int layer)
	{
		GameObject go = Make(name, parent);
		var box = go.AddComponent<BoxCollider>();
		box.center = center; box.size = size; box.isTrigger = trigger;
		go.layer = layer;
		return go;
	}

	static GameObject Particles(string name, Transform parent)
	{
		GameObject go = Make(name, parent, typeof(ParticleSystem), typeof(CFX_AutoDestructShuriken));
		go.GetComponent<ParticleSystem>().loop = false;
		go.GetComponent<CFX_AutoDestructShuriken>().OnlyDeactivate = true;
		return go;
	}

	static GameObject Model(string name, params string[] clips)
	{
		GameObject go = Make(name, null);
		if (clips.Length > 0)
		{
			var anim = go.AddComponent<Animation>();
			// Each clip is given a 0.5 s length and no keyframes; in Unity a clip's length is
			// read-only and follows its keyframes.
			foreach (string c in clips) anim.AddClip(new AnimationClip { name = c, length = 0.5f }, c);
		}
		Make(name + "_Root", go.transform, typeof(MeshFilter), typeof(MeshRenderer));
		return go;
	}

	static void RegisterPlayer()
	{
		Engine.prefabs["LOW/Prefab/Player"] = () =>
		{
			GameObject root = Make("Player", null);
			GameObject p = Box("Player", root.transform, new Vector3(0, 0.6f, 0), new Vector3(0.8f, 1.2f, 0.8f), false, 0);
			p.tag = "Player";
			p.AddComponent<Rigidbody>();
			Player player = p.AddComponent<Player>();
			p.AddComponent<ControlsMgr>();
			p.AddComponent<MovementClavier>();
			player.positionBase = new Vector3(0, 2, 3.5f);
			// One touch: 0.25 a step less 0.03 a step rises about 1.1; held, about 3.
			player.jumpInit = 0.25f; player.incrJumpByFrame = 0.02f; player.nbFrameToJumpMax = 12;
			player.forceRebond = 0.3f; player.forceRessortA = 0.5f; player.forceRessortB = 0.6f; player.forceRessortC = 0.7f;
			player.speedHorizontal = 4f;
			player.m_materialInvincible1 = new Material { name = "Invincible1" };
			player.m_materialInvincible2 = new Material { name = "Invincible2" };
			Transform t = p.transform;
			Box("CollisionItem", t, new Vector3(0, 0.6f, 0), new Vector3(1f, 1.4f, 1f), true, 0).AddComponent<CollisionItem>()._scriptPlayer = player;
			Box("CollisionAimant", t, new Vector3(0, 0.6f, 4), new Vector3(6f, 4f, 8f), true, 0).AddComponent<CollisionAimant>();
			t.Find("CollisionAimant").GetComponent<BoxCollider>().enabled = false;
			Box("CollisionLeft", t, new Vector3(-0.6f, 0.7f, 0), new Vector3(0.3f, 0.8f, 0.6f), true, 0).AddComponent<CollisionSide>();
			Box("CollisionRight", t, new Vector3(0.6f, 0.7f, 0), new Vector3(0.3f, 0.8f, 0.6f), true, 0).AddComponent<CollisionSide>();
			Box("CollisionAttack", t, new Vector3(0, 0.6f, 0.5f), new Vector3(1.6f, 1.2f, 1.2f), true, AttackLayer).AddComponent<CollisionAttack>()._scriptPlayer = player;
			// above the feet and a little ahead: a pass-through platform met while jumping lets the monkey through
			GameObject traverse = Box("CollisionPlateFormeTraverse", t, new Vector3(0, 1.2f, 0.3f), new Vector3(0.8f, 1.6f, 1.4f), true, 0);
			traverse.AddComponent<CollisionPlateFormeTraverse>();
			traverse.GetComponent<BoxCollider>().enabled = false;
			player.objShadow = Make("Shadow", t, typeof(MeshRenderer));
			player.objParticuleInvincible = Make("ParticuleInvincible", t, typeof(ParticleSystem), typeof(MeshRenderer));
			Make("Outlines", player.objParticuleInvincible.transform, typeof(MeshRenderer));
			player.objParticuleAimant = Make("ParticuleAimant", t, typeof(ParticleSystem));
			Make("ParticleAttack", t, typeof(ParticleSystem));
			return root;
		};
		Engine.prefabs["LOW/Prefab/GameObj/GameObjectFXPlayer"] = () => Make("GameObjectFXPlayer", null, typeof(AudioSource), typeof(AudioSource), typeof(FxPlayer));
		string[] clips = { "idle", "jump", "doubleJump", "tombe", "attackJump", "attackRun" };
		foreach (string who in new[] { "JUKY", "JUKETTE" })
		{
			string name = who;
			Engine.prefabs["LOW/prefab/ANIM_JUKY/ANIM_" + name + "_1"] = () => Model("ANIM_" + name + "_1", clips);
			Engine.prefabs["LOW/prefab/ANIM_JUKY/" + name + "_DELTAPLANE_GAME"] = () => Model(name + "_DELTAPLANE_GAME", "fly");
			Engine.prefabs["LOW/prefab/ANIM_JUKY/" + name + "_ANGE"] = () => Model(name + "_ANGE", "fly");
		}
		foreach (string fx in new[] { "fx_dead_juky", "fx_ressort_a", "fx_ressort_b", "fx_ressort_c", "fx_jump", "Explosion Particule", "fx_super_banane", "fx_banane" })
		{
			string name = fx;
			Engine.prefabs["LOW/Prefab/" + name] = () => Particles(name, null);
		}
		Engine.prefabs["LOW/Prefab/Models/Objects/Enemies/Super_Enemy"] = () =>
		{
			GameObject go = Model("Super_Enemy", "run");
			go.AddComponent<SuperEnnemy>();
			return go;
		};
	}

	/// <summary>A placed object: a root with ActiveIfNeeded and its renderer; a collider child on the given layer.</summary>
	static GameObject Placed(string name, int layer, Vector3 center, Vector3 size, bool trigger, string colliderName)
	{
		GameObject root = Make(name, null, typeof(MeshRenderer));
		root.layer = layer;
		Box(colliderName, root.transform, center, size, trigger, layer);
		root.AddComponent<ActiveIfNeeded>().m_renderer = root.GetComponent<MeshRenderer>();
		return root;
	}

	static void RegisterLevelObjects()
	{
		const string items = "LOW/Prefab/Models/Objects/Items/";
		var item = new Vector3(0.8f, 0.8f, 0.8f);
		var itemCenter = new Vector3(0, 0.4f, 0);
		object[,] pickups =
		{
			{ "Item_1_A_Banane_WM", EnumTagObject.LAYER_BANANE_A }, { "Item_1_B_Banane_WM", EnumTagObject.LAYER_BANANE_B }, { "Item_1_C_Banane_WM", EnumTagObject.LAYER_BANANE_C },
			{ "Item_2_A_SuperBanane_WM", EnumTagObject.LAYER_SUPER_BANANE_A }, { "Item_2_B_SuperBanane_WM", EnumTagObject.LAYER_SUPER_BANANE_B }, { "Item_2_C_SuperBanane_WM", EnumTagObject.LAYER_SUPER_BANANE_C },
			{ "Item_3_Star_WM", EnumTagObject.LAYER_STAR_A }, { "Item_3_B_Star_WM", EnumTagObject.LAYER_STAR_B }, { "Item_3_C_Star_WM", EnumTagObject.LAYER_STAR_C },
			{ "Item_4_A_Magnet_WM", EnumTagObject.LAYER_MAGNET_A }, { "Item_4_B_Magnet_WM", EnumTagObject.LAYER_MAGNET_B }, { "Item_4_C_Magnet_WM", EnumTagObject.LAYER_MAGNET_C },
			{ "Item_5_A_Deltaplane_WM", EnumTagObject.LAYER_DELTAPLANE_A }, { "Item_5_B_Deltaplane_WM", EnumTagObject.LAYER_DELTAPLANE_B }, { "Item_5_C_Deltaplane_WM", EnumTagObject.LAYER_DELTAPLANE_C },
			{ "Item_6_A_Ressort", EnumTagObject.LAYER_RESSORT_A }, { "Item_6_B_Ressort", EnumTagObject.LAYER_RESSORT_B }, { "Item_6_C_Ressort", EnumTagObject.LAYER_RESSORT_C },
		};
		for (int i = 0; i < pickups.GetLength(0); i++)
		{
			string name = (string)pickups[i, 0];
			int layer = (int)pickups[i, 1];
			Engine.prefabs[items + name] = () =>
			{
				GameObject go = Placed(name, layer, itemCenter, item, true, name + "_Collider");
				if (EnumTagObject.isBananeNormal(layer) || EnumTagObject.isBananeSuper(layer)) go.AddComponent<SpeedBanane>();
				return go;
			};
		}
		foreach (string enemy in new[] { "Enemy_1_A", "Enemy_1_B", "Enemy_1_C", "Enemy_2_A", "Enemy_2_B", "Enemy_2_C", "Enemy_2_D" })
		{
			string name = enemy;
			Engine.prefabs["LOW/Prefab/Models/Objects/Enemies/" + name] = () =>
				Placed(name, EnumTagObject.LAYER_ENEMY, new Vector3(0, 0.5f, 0), new Vector3(1f, 1f, 1f), false, name);
		}
		for (int level = 1; level <= 3; level++)
		{
			string dir = "LOW/Prefab/Models/Objects/Level" + level + "/Level_" + level;
			// One unit deep: the level file scales it along z to the length it needs.
			Engine.prefabs[dir + "_Ground"] = () => Placed("Ground", 0, new Vector3(0, 1.5f, 0.5f), new Vector3(7f, 1f, 1f), false, "Ground");
			Engine.prefabs[dir + "_Plateforme_Traverse"] = () =>
				Placed("Plateforme_Traverse", EnumTagObject.LAYER_PLATEFORME_TRAVERSE, new Vector3(0, 0.25f, 0.5f), new Vector3(3f, 0.5f, 1f), false, "Plateforme");
			for (int b = 1; b <= 4; b++)
				foreach (string side in new[] { "left", "right" })
				{
					string name = "Level_" + level + "_Side_Block_" + b + "_" + side;
					Engine.prefabs["LOW/Prefab/Models/Objects/Level" + level + "/" + name] = () =>
					{
						GameObject go = Make(name, null, typeof(MeshFilter), typeof(MeshRenderer));
						go.transform.localPosition = new Vector3(side == "left" ? -8f : 8f, 0, 0);
						return go;
					};
				}
		}
		Engine.prefabs["LOW/Prefab/Models/Objects/Level1/Fond_Level1"] = () => Model("Fond_Level1");
		foreach (string part in new[] { "Rocks", "Mountain", "Matte" })
		{
			string name = "Level_3_Environment_" + part;
			Engine.prefabs["LOW/Prefab/Models/Objects/level3/" + name] = () => Model(name);
		}
		Engine.prefabs["LOW/Models/Objects/level3/Level_3_Environment_Matte_Clouds"] = () => Model("Level_3_Environment_Matte_Clouds");
	}
}
