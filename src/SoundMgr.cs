/*
 * Plays music, ambiance and one-off sounds by string key through five AudioSources that Awake adds
 * to the object. Clips are loaded once from Resources into a dictionary. Most play methods check
 * the game state's music or FX setting and ignore unknown keys, while the splash and cheat sounds
 * use the indexer directly and skip the settings. All one-off sounds, music or FX, share one
 * source, so each new one replaces the clip that was playing.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundMgr : MonoBehaviour {	
	private AudioSource musicLoop1;
	private AudioSource musicLoop2;
	private AudioSource musicOneShot;
	private AudioSource musicAmbiance;
	private AudioSource musicMenu;
	
	private Dictionary<string,AudioClip> m_listSound;
	private StateGame _stateGame;
	
	private void Awake() {
		gameObject.AddComponent<AudioSource>();
		gameObject.AddComponent<AudioSource>();
		gameObject.AddComponent<AudioSource>();
		gameObject.AddComponent<AudioSource>();
		gameObject.AddComponent<AudioSource>();
		AudioSource[] tabAudio = gameObject.GetComponents<AudioSource>();
		this.musicLoop1 = tabAudio[0];
		this.musicLoop2 = tabAudio[1];
		this.musicOneShot = tabAudio[2];
		this.musicAmbiance = tabAudio[3];
		this.musicMenu = tabAudio[4];
		
		this.musicLoop1.loop = true;
		this.musicLoop2.loop = true;
		this.musicAmbiance.loop = true;
		this.musicOneShot.loop = false;
		this.musicMenu.loop = true;
		
		this.m_listSound = new Dictionary<string,AudioClip>(14);
		this.m_listSound.Add("loose",Resources.Load("Sound/FX_Loose") as AudioClip);
		this.m_listSound.Add("start",Resources.Load("Sound/Start") as AudioClip);

		this.m_listSound.Add("Level_1_Ambiance",Resources.Load("Sound/Level_1_Ambiance") as AudioClip);
		this.m_listSound.Add("Level_1_Musique",Resources.Load("Sound/Level_1_Musique") as AudioClip);

		this.m_listSound.Add("Level_2_Ambiance",Resources.Load("Sound/Level_2_Ambiance") as AudioClip);
		this.m_listSound.Add("Level_2_Musique",Resources.Load("Sound/Level_2_Musique") as AudioClip);
		
		this.m_listSound.Add("Level_3_Ambiance",Resources.Load("Sound/Level_3_Ambiance") as AudioClip);
		this.m_listSound.Add("Level_3_Musique",Resources.Load("Sound/Level_3_Musique") as AudioClip);

		this.m_listSound.Add("super_banane",Resources.Load("Sound/FX_Super_Banane") as AudioClip);
		this.m_listSound.Add("Menu_Musique",Resources.Load("Sound/Menu_Musique") as AudioClip);
		this.m_listSound.Add("FenraNia",Resources.Load("Sound/FenraNia") as AudioClip);
		
		this.m_listSound.Add("Intro",Resources.Load("Sound/SMR_Intro") as AudioClip);

		this.m_listSound.Add("ClickButton",Resources.Load("Sound/FX_ButtonClic") as AudioClip);

		this.m_listSound.Add("SuperMonster",Resources.Load("Sound/Fx_SuperEnemy") as AudioClip);
		
		// Only the menu source gets its clip up front; the other sources get one on each play
		// call.
		this.musicMenu.clip = this.m_listSound["Menu_Musique"];

		this._stateGame = RefStateGame.Instance.getRefStateGame();
	}

	/// <summary>
	/// Skips the sound settings and plays on the shared one-shot source.
	/// </summary>
	public void playCheatCode() {
		this.musicOneShot.clip = this.m_listSound["super_banane"];
		this.musicOneShot.Play();
	}
	
	/// <summary>
	/// Menu music keeps running; StopMusicMenu stops it.
	/// </summary>
	public void StopMusic() {
		this.musicLoop1.Stop();
		this.musicLoop2.Stop();
		this.musicOneShot.Stop();
		this.musicAmbiance.Stop();
	}

	public void StopMusicMenu() {
		this.musicMenu.Stop();
	}
	
	public void PlayMusicSplashScreen() {
		this.musicOneShot.clip = this.m_listSound["FenraNia"];
		this.musicOneShot.Play();
	}
	
	public void PlayMusicMenu() {
		// When the master client reports a server IP, menu music is stopped instead of started.
		// Otherwise it starts only if the music setting is on and it isn't already playing, so
		// repeated calls don't restart it.
		bool isGameBoxReady = this._stateGame.getMasterClient() != null && this._stateGame.getMasterClient().hasIpServer();
		if(!this.musicMenu.isPlaying && this._stateGame.getMusic() && !isGameBoxReady) {
			this.musicMenu.Play();
		}
		if(isGameBoxReady) {
			this.StopMusicMenu();
		}
	}
	
	/// <summary>
	/// Ambiance follows the FX setting, not the music setting.
	/// </summary>
	public void PlayAmbianceLoop(string key) {
		if(this._stateGame.getFx()){
			AudioClip clip = null;
			if(this.m_listSound.TryGetValue(key,out clip)) {
				this.musicAmbiance.clip = clip;
				this.musicAmbiance.Play();
			}
		}
	}
	
	public void PlayMusicLoop1(string key) {
		if(this._stateGame.getMusic()) {		
			AudioClip clip = null;
			if(this.m_listSound.TryGetValue(key,out clip)) {
				this.musicLoop1.clip = clip;
				this.musicLoop1.Play();
			}
		}
	}
	
	public void PlayMusicLoop2(string key) {
		if(this._stateGame.getMusic()) {
			AudioClip clip = null;
			if(this.m_listSound.TryGetValue(key,out clip)) {
				this.musicLoop2.clip = clip;
				this.musicLoop2.Play();
			}
		}
	}
	
	/// <summary>
	/// Returns true only when FX is on and the key is known, so callers can tell whether anything
	/// played.
	/// </summary>
	public bool PlayFxOneShot(string key) {
		if(this._stateGame.getFx()) {
			AudioClip clip = null;
			if(this.m_listSound.TryGetValue(key,out clip)) {
				this.musicOneShot.clip = clip;
				this.musicOneShot.Play();
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Uses the same source as PlayFxOneShot, but the music setting controls it.
	/// </summary>
	public void PlayMusicOneShot(string key) {
		if(this._stateGame.getMusic()) {
			AudioClip clip = null;
			if(this.m_listSound.TryGetValue(key,out clip)) {
				this.musicOneShot.clip = clip;
				this.musicOneShot.Play();
			}
		}
	}
}
