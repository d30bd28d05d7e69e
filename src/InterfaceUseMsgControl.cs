/*
 * Decodes network text messages into game actions. Scene changes, pause, sound settings, player
 * choice and level moves go straight to StateGame or ChoixPlayer. accel_ messages update a
 * per-player tilt and latch jump and attack flags, with the j1 argument choosing which player's
 * fields change. Game code reads the tilt at any time and reads each flag through a getter that
 * returns and clears it, so a press is seen once even when messages and frames arrive at different
 * rates.
 */
using System;
using System.Globalization;
using System.Net.Sockets;
using UnityEngine;





public class InterfaceUseMsgControl : InterfaceUseMessage {
	
	/// <summary>
	/// Per-player state written by UseMessageNetwork; the bools stay true until their getter reads
	/// them.
	/// </summary>
	private float valueAccelYJ1 = 0;
	private bool attackJ1 = false;
	private bool beginPressJumpJ1 = false;
	private bool endPressJumpJ1 = false;
	
	private float valueAccelYJ2 = 0;
	private bool attackJ2 = false;
	private bool beginPressJumpJ2 = false;
	private bool endPressJumpJ2 = false;
	
	private StateGame _stateGame;
	
	
	private MasterServer m_masterServer;
	
	public InterfaceUseMsgControl(StateGame stateGame)
	{
		_stateGame = stateGame;
		
	}
	
	public void setMasterServer(MasterServer masterServer)
	{
		m_masterServer = masterServer;
	}
	
	public override void UseMessageNetwork(string msg,bool j1=true)
	{
		base.UseMessageNetwork(msg);
		
		
		
		// Tests are case-insensitive substring searches taken in this order, and the first match
		// wins: any message containing Pause pauses, whatever else it holds.
		if(msg.IndexOf("Pause",StringComparison.OrdinalIgnoreCase) != -1)
		{
			_stateGame.PauseFromNetWork();
		}
		else if(msg.IndexOf("scene",StringComparison.OrdinalIgnoreCase) != -1)
		{
			// sceneMenuLevel and sceneMenuBuyCoins are tested before sceneMenu because both
			// contain sceneMenu and would otherwise load the menu scene.
			if(msg.IndexOf("sceneLevel1",StringComparison.OrdinalIgnoreCase) != -1)
			{
				_stateGame.loadLevelNextUpdate("sceneLevel1");
			}
			else if(msg.IndexOf("sceneLevel2",StringComparison.OrdinalIgnoreCase) != -1)
			{
				_stateGame.loadLevelNextUpdate("sceneLevel2");
			}
			else if(msg.IndexOf("sceneLevel3",StringComparison.OrdinalIgnoreCase) != -1)
			{
				_stateGame.loadLevelNextUpdate("sceneLevel3");
			}
			else if(msg.IndexOf("sceneLevel0",StringComparison.OrdinalIgnoreCase) != -1)
			{
				_stateGame.loadLevelNextUpdate("sceneLevel0");
			}
			else if(msg.IndexOf("sceneMenuLevel",StringComparison.OrdinalIgnoreCase) != -1)
			{
				_stateGame.loadLevelNextUpdate("sceneMenuLevel");
			}
			else if(msg.IndexOf("sceneOption",StringComparison.OrdinalIgnoreCase) != -1)
			{
				_stateGame.loadLevelNextUpdate("sceneOption");
			}
			else if(msg.IndexOf("sceneMenuBuyCoins",StringComparison.OrdinalIgnoreCase) != -1)
			{
				_stateGame.loadLevelNextUpdate("sceneMenuBuyCoins");
			}
			else if(msg.IndexOf("sceneMenu",StringComparison.OrdinalIgnoreCase) != -1)
			{
				_stateGame.loadLevelNextUpdate("sceneMenu");
			}
			else if(msg.IndexOf("sceneStore",StringComparison.OrdinalIgnoreCase) != -1)
			{
				_stateGame.loadLevelNextUpdate("sceneStore");
			}
			else if(msg.IndexOf("sceneChoosePersoMulti",StringComparison.OrdinalIgnoreCase) != -1)
			{
				_stateGame.loadLevelNextUpdate("sceneChoosePersoMulti");
			}
		}
		
		else if(msg.IndexOf("_ChoixPlayer",StringComparison.OrdinalIgnoreCase) != -1)
		{
			// Reads the single character after the marker, e.g. _ChoixPlayer2 stores 2 for the
			// sending player; a non-digit makes int.Parse throw, and a marker at the very end
			// makes Substring throw.
			int index = msg.IndexOf("_ChoixPlayer",StringComparison.OrdinalIgnoreCase)+"_ChoixPlayer".Length;
			string nbPlayer = msg.Substring(index,1);	
	
			if(j1)
				ChoixPlayer.PLAYER_1_MULTI = int.Parse(nbPlayer);
			else
				ChoixPlayer.PLAYER_2_MULTI = int.Parse(nbPlayer);
			
		}
		
		else if(msg.IndexOf("fxON",StringComparison.OrdinalIgnoreCase) != -1 || msg.IndexOf("musicON",StringComparison.OrdinalIgnoreCase) != -1)
		{
			if(msg.IndexOf("fxON",StringComparison.OrdinalIgnoreCase) != -1)
				_stateGame.setFx(true);
			else if(msg.IndexOf("musicON",StringComparison.OrdinalIgnoreCase) != -1)
				_stateGame.setMusic(true);
		}
		else if(msg.IndexOf("fxOFF",StringComparison.OrdinalIgnoreCase) != -1 || msg.IndexOf("musicOFF",StringComparison.OrdinalIgnoreCase) != -1)
		{
			if(msg.IndexOf("fxOFF",StringComparison.OrdinalIgnoreCase) != -1)
				_stateGame.setFx(false);
			else if(msg.IndexOf("musicOFF",StringComparison.OrdinalIgnoreCase) != -1)
				_stateGame.setMusic(false);
		}
		else if(msg.IndexOf("_moveLevel",StringComparison.OrdinalIgnoreCase) != -1)
		{
			int index = msg.IndexOf("_moveLevel",StringComparison.OrdinalIgnoreCase)+"_moveLevel".Length;
			
			// Expects three digits after the marker: direction (0 means not left), moved id,
			// current id; _moveLevel012 gives ToLeft false, ID_DEPLACE 1 and ID_CURRENT 2, and
			// MOVE_LEVEL is set last.
			string idMove = msg.Substring(index,3);
			if(idMove[0] == '0')
				ChoixPlayer.ToLeft = false;
			else
				ChoixPlayer.ToLeft = true;
			
			// on cherche l'id
			ChoixPlayer.ID_DEPLACE  = int.Parse(new string(idMove[1],1));
			ChoixPlayer.ID_CURRENT  = int.Parse(new string(idMove[2],1));
			ChoixPlayer.MOVE_LEVEL = true;
			
		}
		else if(msg.IndexOf("_buyLevel",StringComparison.OrdinalIgnoreCase) != -1)
		{
			// Only levels 2 and 3 set a flag; other _buyLevel messages do nothing.
			if(msg.IndexOf("_buyLevel2",StringComparison.OrdinalIgnoreCase) != -1)
			{
				ChoixPlayer.DORNEZA_WANT_BUY_LVL_2 = true;
			}
			else if(msg.IndexOf("_buyLevel3",StringComparison.OrdinalIgnoreCase) != -1)
			{
				ChoixPlayer.DORNEZA_WANT_BUY_LVL_3 = true;
			}
			
		}
		
		else if(msg.IndexOf("ResetGame",StringComparison.OrdinalIgnoreCase) != -1)
		{
			_stateGame.restartCurrentLevelNextUpdate();
		}
		
		else
		{
			
			// Any remaining message without accel_ is dropped.
			int beginIndex = msg.IndexOf("accel_",StringComparison.OrdinalIgnoreCase);
			if(beginIndex != -1)
				beginIndex += ("accel_").Length;
			else
				return;
				
			// Example: accel_0.6_jump_ becomes 0.6_jump_; the text before the first underscore,
			// 0.6, is the tilt, and the rest is searched for action markers. With no underscore,
			// the whole remainder is parsed.
			msg=msg.Substring(beginIndex);
		
			int index = msg.IndexOf("_",StringComparison.OrdinalIgnoreCase);
			if(index == -1)
			{	
				if(j1)
					valueAccelYJ1 = float.Parse(msg, CultureInfo.InvariantCulture);
				else
					valueAccelYJ2 = float.Parse(msg, CultureInfo.InvariantCulture);
			}
			else
			{	
				if(j1)
					valueAccelYJ1 = float.Parse(msg.Substring(0,index), CultureInfo.InvariantCulture);
				else
					valueAccelYJ2 = float.Parse(msg.Substring(0,index), CultureInfo.InvariantCulture);
			}
		
		
			// One message can set several flags; _endJump has no underscore right before Jump, so
			// a release does not also match _jump.
			if(msg.IndexOf("_jump", StringComparison.OrdinalIgnoreCase) != -1)
			{
				if(j1)
					beginPressJumpJ1 = true;
				else
					beginPressJumpJ2 = true;
			}
			
			if(msg.IndexOf("_attack", StringComparison.OrdinalIgnoreCase) != -1)
			{
				if(j1)
					attackJ1 = true;	
				else
					attackJ2 = true;	
			}
			
			
			if(msg.IndexOf("_endJump", StringComparison.OrdinalIgnoreCase) != -1)
			{
				if(j1)
					endPressJumpJ1 = true;
				else
					endPressJumpJ2=true;
				
			}
		}
	
	}

	/// <summary>
	/// Returns whether a jump began since the last call and clears it, so each press is reported
	/// once; the other flag getters for J1 and J2 work the same way.
	/// </summary>
	public bool getBeginPressJumpJ1()
	{
		bool temp = beginPressJumpJ1;
		beginPressJumpJ1 = false;
		return temp;
	}
	
	public bool getEndPressJumpJ1()
	{
		bool temp = endPressJumpJ1;
		endPressJumpJ1 = false;
		return temp;
	}
	
	public bool getAttackAndZeroJ1()
	{
		bool temp = attackJ1;
		attackJ1 = false;
		return temp;
	}
	
	/// <summary>
	/// Tilt is never cleared; it keeps the last received value.
	/// </summary>
	public float getValueAccelYJ1()
	{
		return valueAccelYJ1;
	}
	
	
	public bool getBeginPressJumpJ2()
	{
		bool temp = beginPressJumpJ2;
		beginPressJumpJ2 = false;
		return temp;
	}
	
	public bool getEndPressJumpJ2()
	{
		bool temp = endPressJumpJ2;
		endPressJumpJ2 = false;
		return temp;
	}
	
	public bool getAttackAndZeroJ2()
	{
		bool temp = attackJ2;
		attackJ2 = false;
		return temp;
	}
	
	public float getValueAccelYJ2()
	{
		return valueAccelYJ2;
	}
	
}
