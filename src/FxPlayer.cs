/*
 * Plays short sound effects by integer key from two AudioSources on the same object: one looping
 * source for continuous sounds and one for overlapping one-shots. Awake loads the clips from
 * Resources into a dictionary and takes the game state, whose FX setting playFX checks on every
 * call. Pause messages suspend the looping source and later resume it; the one-shot source is not
 * touched.
 */
using UnityEngine;
using System.Collections.Generic;

public class FxPlayer : MonoBehaviour {
	private Dictionary<int,AudioClip> m_listFx;

	public static readonly int JUMP_1 = 0;
	public static readonly int JUMP_2 = 1;
	public static readonly int RUN = 2;
	public static readonly int EXPLOSION_MONSTER = 3;
	public static readonly int RESSORT_AB = 4;
	public static readonly int RESSORT_C = 5;
	public static readonly int MAGNET = 6;
	public static readonly int STAR = 7;
	public static readonly int DELTAPLANE = 8;
	public static readonly int WELCOME_BACK = 9;
	public static readonly int ATTACK_JUKETTE = 10;
	public static readonly int ATTACK_JUKY = 11;
	public static readonly int SPEED_UP = 12;
	public static readonly int TRANS_3D_2D = 13;
	public static readonly int TRANS_2D_3D = 14;
	public static readonly int BANANE = 15;
	
	private AudioSource sourceAudioRunLoop;
	private AudioSource sourceAudioNoLoop;
	private bool inPause = false;
	private bool runLoopWasPlaying = false;
	private StateGame _stateGame;
	
	/// <summary>
	/// Needs at least two AudioSource components on the object: index 0 becomes the looping source
	/// and index 1 the one-shot source.
	/// </summary>
	private void Awake() {
		AudioSource[] sourcesAudioPlayer = this.GetComponents<AudioSource>();
		this.sourceAudioRunLoop = sourcesAudioPlayer[0];
		this.sourceAudioNoLoop = sourcesAudioPlayer[1];
		
		this.sourceAudioRunLoop.loop = true;
		
		this.m_listFx = new Dictionary<int,AudioClip>(15);
		this.m_listFx.Add(JUMP_1,Resources.Load("Sound/FX_Jump_1") as AudioClip);
		this.m_listFx.Add(JUMP_2,Resources.Load("Sound/FX_Jump_2") as AudioClip);
		this.m_listFx.Add(RUN,Resources.Load("Sound/FX_Run_Loop") as AudioClip);
		this.m_listFx.Add(EXPLOSION_MONSTER,Resources.Load("Sound/FX_Explosion") as AudioClip);
		this.m_listFx.Add(RESSORT_AB,Resources.Load("Sound/FX_Ressort_AB") as AudioClip);
		this.m_listFx.Add(RESSORT_C,Resources.Load("Sound/FX_Ressort_C") as AudioClip);
		this.m_listFx.Add(MAGNET,Resources.Load("Sound/FX_Magnet") as AudioClip);
		this.m_listFx.Add(STAR,Resources.Load("Sound/FX_Star") as AudioClip);
		this.m_listFx.Add(DELTAPLANE,Resources.Load("Sound/FX_Deltaplane") as AudioClip);
		this.m_listFx.Add(WELCOME_BACK,Resources.Load("Sound/FX_WelcomeBack") as AudioClip);
		this.m_listFx.Add(ATTACK_JUKETTE,Resources.Load("Sound/FX_Attack_Jukette") as AudioClip);
		this.m_listFx.Add(ATTACK_JUKY,Resources.Load("Sound/FX_Attack_Juky") as AudioClip);
		this.m_listFx.Add(SPEED_UP,Resources.Load("Sound/FX_SpeedingUp") as AudioClip);
		this.m_listFx.Add(TRANS_3D_2D,Resources.Load("Sound/FX_Transition3D-2D") as AudioClip);
		this.m_listFx.Add(TRANS_2D_3D,Resources.Load("Sound/FX_Transition2D-3D") as AudioClip);

		// Banana clips go under keys BANANE+1 to BANANE+8, that is 16 to 23. BANANE itself, 15,
		// gets no entry, so the valid keys are 0 to 14 and 16 to 23.
		for(int i=1;i<=8;++i) {
			this.m_listFx.Add(BANANE+i,Resources.Load("Sound/FX_Banane_"+i) as AudioClip);
		}

		this._stateGame = RefStateGame.Instance.getRefStateGame();
	}
	
	/// <summary>
	/// Stops only the looping source; one-shots that have already started keep playing.
	/// </summary>
	public void stopFXLoop() {
		this.sourceAudioRunLoop.Stop();
	}
	
	/// <summary>
	/// A key with no entry makes the dictionary lookup throw. Looping play replaces whatever the
	/// loop source holds and restarts it, while one-shots overlap on the other source. With FX off,
	/// nothing plays.
	/// </summary>
	public void playFX(int key,bool isLoop = false) {
		if(this._stateGame.getFx()){
			AudioClip clip = this.m_listFx[key];
			if(isLoop) {
				this.sourceAudioRunLoop.clip = clip;
				this.sourceAudioRunLoop.Play();
			}else {
				this.sourceAudioNoLoop.PlayOneShot(clip);
			}
		}
	}

	/// <summary>
	/// A toggle: each pause message flips the state. Two pauses sent in a row would therefore
	/// resume the sound, if it was playing when the first came.
	/// </summary>
	private void OnPauseGame() {
		this.inPause = !this.inPause;
		if(this.inPause)  {
			// Remembers whether the loop was audible, so resuming does not restart a loop that had
			// been stopped.
			this.runLoopWasPlaying = this.sourceAudioRunLoop.isPlaying;
			this.sourceAudioRunLoop.Pause();
		}else if(this.runLoopWasPlaying) {
			this.sourceAudioRunLoop.Play();
		}
	}
}
