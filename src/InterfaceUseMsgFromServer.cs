/// <summary>
/// Decodes text commands arriving from the network and applies them to the shared game state, the
/// static flags in ChoixPlayer and the score singletons. Each message is scanned for keywords by
/// case-insensitive substring search rather than split into fields. The first group of checks
/// (banana count, unlocked levels, level choice, player count) never returns, so one message can
/// set several of them. From the server address onward, the first matching keyword handles the
/// message and returns. Server addresses taken from discovery replies build up in a list that
/// getListIpServer exposes.
/// </summary>
public class InterfaceUseMsgFromServer : InterfaceUseMessage {

    private StateGame _stateGame;
    /// <summary>
    /// Grows by one entry per discovery reply and is never cleared here, so a server that answers
    /// twice is listed twice.
    /// </summary>
    private System.Collections.Generic.List<string> listIpServer = new System.Collections.Generic.List<string>();

    public InterfaceUseMsgFromServer(StateGame stateGame) {
        this._stateGame     = stateGame;
    }

    public override void UseMessageNetwork(string msg, bool isJ1 = true)
    {
        // The base handler always receives true as the player flag, whatever isJ1 is; isJ1 only
        // matters below, when choosing who holds the level choice.
        base.UseMessageNetwork(msg, true);

        // The count is the text between the marker and the next semicolon, e.g. "_nbBanane;12;"
        // gives "12"; without a closing semicolon nothing is set. It is passed on as a string,
        // unparsed.
        int ind = msg.IndexOf("_nbBanane;", System.StringComparison.OrdinalIgnoreCase);
        if (ind != -1) {
            string nb = msg.Substring(ind + "_nbBanane;".Length);
            int indEnd = nb.IndexOf(";");
            if (indEnd != -1) {
                string s = nb.Substring(0, indEnd);
                ControlDornezaPad control = _stateGame.getControlDornezaPad();
                if(control != null)
					control.setNbBanane(s);
            }
        }

		int indUnlocked = msg.IndexOf("_Unlocked", System.StringComparison.OrdinalIgnoreCase);
		// The two characters right after the marker carry one flag each, in the form built by
		// MasterServer.sendStateLevelToClient: "_Unlocked20" unlocks level 2 only and
		// "_Unlocked03" unlocks level 3 only. The length check skips a truncated marker.
		if(indUnlocked != -1 && msg.Length >= indUnlocked + "_Unlocked".Length + 2) {
			string values = msg.Substring(indUnlocked + "_Unlocked".Length, 2);
			ChoixPlayer.LEVEL_2_UNLOCKED_PC = values[0] == '2';
			ChoixPlayer.LEVEL_3_UNLOCKED_PC = values[1] == '3';
		}

        if (msg.IndexOf("yesChooseLevel", System.StringComparison.OrdinalIgnoreCase) != -1) {
            ChoixPlayer.CHOOSE_LEVEL_MULTI = true;
            if(isJ1)
                ChoixPlayer.ID_CHOOSE_LEVEL_MULTI = 0;
            else
                ChoixPlayer.ID_CHOOSE_LEVEL_MULTI = 1;
        }

        // Any noChooseLevel message turns the choice off; the trailing digit names who held it,
        // with 0 giving 0 and any other suffix giving 1.
        if (msg.IndexOf("noChooseLevel", System.StringComparison.OrdinalIgnoreCase) != -1) {
            ChoixPlayer.CHOOSE_LEVEL_MULTI = false;
            if (msg.IndexOf("noChooseLevel0", System.StringComparison.OrdinalIgnoreCase) != -1)
                ChoixPlayer.ID_CHOOSE_LEVEL_MULTI = 0;
            else
                ChoixPlayer.ID_CHOOSE_LEVEL_MULTI = 1;
        }

		// "_nJoueur1" selects one pad, and every other form, such as "_nJoueur2", selects two.
		if (msg.IndexOf("_nJoueur", System.StringComparison.OrdinalIgnoreCase) != -1) {
			if (msg.IndexOf("_nJoueur1", System.StringComparison.OrdinalIgnoreCase) != -1) {
				_stateGame.setNbDornezaPad (1);
			} else {
				_stateGame.setNbDornezaPad (2);
			}
		}

		// The address runs up to the next underscore or to the end, so "ipServer_A_B" stores "A"
		// and so does "ipServer_A". The message is consumed here and nothing after this point is
		// processed.
		int indIPAddress = msg.IndexOf ("ipServer_", System.StringComparison.OrdinalIgnoreCase);
		if (indIPAddress != -1) {
			msg = msg.Substring (indIPAddress + "ipServer_".Length);
			int ind_ = msg.IndexOf ("_", System.StringComparison.OrdinalIgnoreCase);
			if (ind_ == -1) {
				listIpServer.Add (msg);
				return;
			}
			string str = msg.Substring (0, ind_);
			listIpServer.Add (str);
			msg = msg.Substring (ind_);
			return;
		}

        if (msg.IndexOf("Pause", System.StringComparison.OrdinalIgnoreCase) != -1) {
            _stateGame.PauseFromNetWork();
            return;
        }
		// Names that contain other names are checked first, so "sceneMenuLevel" and
		// "sceneMenuBuyCoins" match before the plain "sceneMenu" that is a prefix of both.
		if (msg.IndexOf("scene", System.StringComparison.OrdinalIgnoreCase) != -1) {
			if (msg.IndexOf ("sceneOption", System.StringComparison.OrdinalIgnoreCase) != -1) {
				_stateGame.loadLevelNextUpdate ("sceneOption");
				return;
			}
			if (msg.IndexOf ("sceneMenuLevel", System.StringComparison.OrdinalIgnoreCase) != -1) {
				_stateGame.loadLevelNextUpdate ("sceneMenuLevel");
				return;
			}
			if (msg.IndexOf ("sceneMenuBuyCoins", System.StringComparison.OrdinalIgnoreCase) != -1) {
				_stateGame.loadLevelNextUpdate ("sceneMenuBuyCoins");
				return;
			}
			if (msg.IndexOf ("sceneMenu", System.StringComparison.OrdinalIgnoreCase) != -1) {
				_stateGame.loadLevelNextUpdate ("sceneMenu");
				return;
			}
			if (msg.IndexOf ("sceneLevel", System.StringComparison.OrdinalIgnoreCase) != -1) {
				// The level defaults to 1 when neither "sceneLevel2" nor "sceneLevel3" is present;
				// the banana count is reset to "0" before the pad scene loads.
				int level = 1;
				if (msg.IndexOf ("sceneLevel2", System.StringComparison.OrdinalIgnoreCase) != -1) {
					level = 2;
				} else if (msg.IndexOf ("sceneLevel3", System.StringComparison.OrdinalIgnoreCase) != -1) {
					level = 3;
				}
				_stateGame.setCurrentLevelDornezaPad (level);
                ControlDornezaPad control = _stateGame.getControlDornezaPad();
                if (control != null)
                    control.setNbBanane("0");
                _stateGame.loadLevelNextUpdate ("sceneDornezaPad");
				return;
			}
			if (msg.IndexOf ("sceneStore", System.StringComparison.OrdinalIgnoreCase) != -1) {
				_stateGame.loadLevelNextUpdate ("sceneStore");
				return;
			}

			if (msg.IndexOf ("sceneChoosePersoMulti", System.StringComparison.OrdinalIgnoreCase) != -1) {
				_stateGame.loadLevelNextUpdate ("sceneChoosePersoMulti");
				return;
			}
		}
		// The payload after the marker is dist;bonus;score;xp;PQ; where P and Q are single digits.
		// For "levelEnded;120;5;300;40;21;" this gives distance 120, bonus 5, score 300, xp 40,
		// last player 2 and last character 1. Parsing stops at the first missing semicolon, and
		// the fields after it stay "0".
		int indexLevelEnded = msg.IndexOf("levelEnded;", System.StringComparison.OrdinalIgnoreCase);
		if (indexLevelEnded != -1) {
			ScorePlayer1 scoreP1;
			if(!RefStateGame.Instance.getRefStateGame().has2Player()) {
				scoreP1 = ScorePlayer1.InstanceP1;
			} else {
				scoreP1 = ScorePlayer1.InstancePMulti;
			}
			string dist = "0";
			string bonus = "0";
			string score = "0";
			string xp = "0";
			msg = msg.Substring (indexLevelEnded + "levelEnded;".Length);
			int indPoint = msg.IndexOf (";", System.StringComparison.OrdinalIgnoreCase);
			if(indPoint != -1) {
				dist = msg.Substring (0, indPoint);
				msg = msg.Substring (indPoint+1);

				indPoint = msg.IndexOf (";", System.StringComparison.OrdinalIgnoreCase);
				if(indPoint != -1) {
					bonus = msg.Substring (0, indPoint);
					msg = msg.Substring (indPoint+1);

					indPoint = msg.IndexOf (";", System.StringComparison.OrdinalIgnoreCase);
					if(indPoint != -1) {
						score = msg.Substring (0, indPoint);
						msg = msg.Substring (indPoint+1);

						indPoint = msg.IndexOf (";", System.StringComparison.OrdinalIgnoreCase);
						if(indPoint != -1) {
							xp = msg.Substring (0, indPoint);
							msg = msg.Substring (indPoint+1);

							indPoint = msg.IndexOf (";", System.StringComparison.OrdinalIgnoreCase);
							if(indPoint != -1 && msg.Length >= 2) {
								int player;
								int perso;
								if (int.TryParse(msg.Substring(0, 1), out player) && int.TryParse(msg.Substring(1, 1), out perso)) {
									ChoixPlayer.PLAYER_LAST_IN_LIFE = player;
									ChoixPlayer.PERSO_LAST_IN_LIFE = perso;
								}
							}
						}
					}
				}
			}

			// A field that does not parse as an integer is skipped and leaves that score value as
			// it was; a field still at its "0" default sets zero.
			int value;
			if (int.TryParse(bonus, out value))
				scoreP1.setBonusAbsolu (value);
			if (int.TryParse(xp, out value))
				scoreP1.setXPAbsolu (value);
			if (int.TryParse(dist, out value))
				scoreP1.setDistanceAbsolu (value);
			if (int.TryParse(score, out value))
				scoreP1.setScoreAbsolu (value);

			_stateGame.LevelIsEnded ();
			return;
		}
        // Clears the ended flag and the banana count without loading a scene.
        if (msg.IndexOf("Restart", System.StringComparison.OrdinalIgnoreCase) != -1) {
            _stateGame.setLevelIsEnded(false);
            ControlDornezaPad control = _stateGame.getControlDornezaPad();
            if (control != null)
                control.setNbBanane("0");
            return;
        }
        // Each ON or OFF keyword is only checked within its own group, so "fxON" and "fxOFF" never
        // both match. Text that contains ON or OFF but none of the listed settings is ignored.
        if (msg.IndexOf("ON", System.StringComparison.OrdinalIgnoreCase) != -1) {
			if (msg.IndexOf ("fxON", System.StringComparison.OrdinalIgnoreCase) != -1) {
				_stateGame.setFx (true);
				return;
			}
			if (msg.IndexOf ("musicON", System.StringComparison.OrdinalIgnoreCase) != -1) {
				_stateGame.setMusic (true);
				return;
			}
			if (msg.IndexOf ("resetShowON", System.StringComparison.OrdinalIgnoreCase) != -1) {
				_stateGame.setResetShow (true);
				return;
			}
		}
		if (msg.IndexOf ("OFF", System.StringComparison.OrdinalIgnoreCase) != -1) {
			if (msg.IndexOf ("fxOFF", System.StringComparison.OrdinalIgnoreCase) != -1) {
				_stateGame.setFx (false);
				return;
			}
			if (msg.IndexOf ("musicOFF", System.StringComparison.OrdinalIgnoreCase) != -1) {
				_stateGame.setMusic (false);
				return;
			}
			if (msg.IndexOf ("resetShowOFF", System.StringComparison.OrdinalIgnoreCase) != -1) {
				_stateGame.setResetShow (false);
				return;
			}
		}
    }

	public System.Collections.Generic.List<string> getListIpServer() {
		return this.listIpServer;
	}
}
