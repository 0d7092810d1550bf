/*
 * Plays sound effects over a pool of AudioSource channels and background music on a separate
 * bgmPlayer. Each customAudio entry takes the first idle channel, plays its clip there, then
 * blocks itself for 0.1 s. A fade is requested by writing a duration into fadeTimers for that
 * channel; Update lowers the channel's volume every frame and stops it when the volume runs out.
 * Awake must run before any effect plays, since every customAudio call goes through
 * GameControl.audioPlayer and is bounded by audioChannels. loadBGM and loadLobby pick a random
 * track, then play or pause it according to GameControl.enableMusic.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AudioPlayer : MonoBehaviour
{
	/// <summary>
	/// Channel pool for effects; its length sets audioChannels and the length of fadeTimers in
	/// Awake.
	/// </summary>
	public AudioSource[] players;
	[HideInInspector]
	public float[] fadeTimers;
	[HideInInspector]
	public static int audioChannels;
	public AudioSource bgmPlayer;
	public AudioClip[] lobby;
	public AudioClip[] bgm;

	[System.Serializable]
	public class customAudio
	{
		public AudioClip audioClip;
		bool canPlay = true;
		[HideInInspector]
		public int channel = (-1);
		float fadeOutTime = 0.3f;
		float shortFadeOutTime = 0.2f;

		/// <summary>
		/// A pitch of 0 or below takes the plain PlayOneShot path at pitch 1.
		/// </summary>
		public void playAndFade (float delay, float pitch = 0, float startPoint = 0)
		{
			if (pitch > 0) {
				play (pitch, startPoint);
			} else {
				play ();
			}

			fadeOut (delay);
		}

		public void play (float pitch, float startPoint = 0)
		{
			if (audioClip != null && canPlay == true && GameControl.enableSoundFX == true) {
				// Uses the first idle channel; if every channel is busy, or the 0.1 s cooldown is
				// active, the sound is dropped without notice.
				for (int i=0; i<audioChannels; i++) {
					if (!GameControl.audioPlayer.players [i].isPlaying) {
						channel = i;

						GameControl.audioPlayer.players [i].clip = audioClip;
						GameControl.audioPlayer.players [i].pitch = pitch;
						GameControl.audioPlayer.players [i].volume = 1;

						startPoint = Mathf.Clamp (startPoint, 0, 1);
						// startPoint is a fraction of the clip, so 0.5 on a 44100-sample clip
						// starts playback at sample 22050.
						GameControl.audioPlayer.players [i].timeSamples = Mathf.FloorToInt (startPoint * audioClip.samples);

						GameControl.audioPlayer.players [i].Play ();
						// customAudio is not a MonoBehaviour, so its coroutines run on the
						// AudioPlayer instance.
						GameControl.audioPlayer.StartCoroutine (coolDown (0.1f));
						
						return;
					}
				}
			}
		}

		public void play ()
		{
			if (audioClip != null && canPlay == true && GameControl.enableSoundFX == true) {
				for (int i=0; i<audioChannels; i++) {
					if (!GameControl.audioPlayer.players [i].isPlaying) {
						channel = i;

						GameControl.audioPlayer.players [i].pitch = 1;
						GameControl.audioPlayer.players [i].volume = 1;

						GameControl.audioPlayer.players [i].PlayOneShot (audioClip);
						GameControl.audioPlayer.StartCoroutine (coolDown (0.1f));
						
						return;
					}
				}
			}
		}

		/// <summary>
		/// Cuts the channel off at once, with no fade, and releases it.
		/// </summary>
		public void stop ()
		{
			if (channel >= 0 && channel < audioChannels) {
				GameControl.audioPlayer.players [channel].Stop ();
			}

			channel = (-1);
			canPlay = true;
		}

		public void fadeOut (float delay = 0)
		{
			if (delay > 0) {	
				GameControl.audioPlayer.StartCoroutine (fadeDelay (delay));
			} else {
				// The zero check keeps a fade that is already running from being restarted with a
				// new duration.
				if (channel >= 0 && channel < audioChannels && GameControl.audioPlayer.fadeTimers [channel] == 0) {
					GameControl.audioPlayer.fadeTimers [channel] = fadeOutTime;
				}
				
				// The channel is released right away, so a later stop or fadeOut on this entry
				// leaves the fading channel alone.
				channel = (-1);
				canPlay = true;
			}
		}

		IEnumerator fadeDelay (float delay)
		{
			yield return new WaitForSeconds (delay);

			// channel is read after the wait, so if this entry played again in the meantime, the
			// newer channel is the one that fades.
			if (channel >= 0 && channel < audioChannels && GameControl.audioPlayer.fadeTimers [channel] == 0) {
				GameControl.audioPlayer.fadeTimers [channel] = shortFadeOutTime;
			}
			
			channel = (-1);
			canPlay = true;
		}

		IEnumerator coolDown (float timer)
		{
			canPlay = false;

			yield return new WaitForSeconds (timer);

			canPlay = true;
		}
	}

	public customAudio panelOpenClose;
	public customAudio panelClose;
	public customAudio buttonWoodClick;
	public customAudio buttonNormalClick;
	public customAudio buttonGoldClick;
	public customAudio bonusCreation;
	public customAudio bonusActivation;
	public customAudio movesLeft;
	public customAudio ptiEvent;
	public customAudio stoneExplosion;
	public customAudio lineExplosion;
	public customAudio tntExplosion;
	public customAudio starApear;
	public customAudio orderShow;
	public customAudio orderGet;
	public customAudio stoneInfected;
	public customAudio hakeMoveStones;
	public customAudio plantExit;
	public customAudio pointsRush;
	public customAudio plantBeforeExit;
	public customAudio successLevel;
	public customAudio failLevel;
	public customAudio prizeSpin;
	public customAudio plantBranch;
	public customAudio plantEnd;
	public customAudio worldTrans;

	public customAudio gameOverSoundFx;
	public customAudio switchSoundFx;
	public customAudio DropSoundFx;
	public customAudio matchSoundFx;
	public customAudio specialMatchSoundFx;
	public customAudio badMoveSoundFx;
	public customAudio arrowSoundFx;
	public customAudio bombSoundFx;
	public customAudio matchFiveSoundFx;
	public customAudio matchSixSoundFx;
	public customAudio rockPanelHitFx;
	public customAudio shadedPanelHitFx;
	public customAudio icePanelHitFx;
	public customAudio lockedPanelHitFx;
	public customAudio convertingSpecialFx;
	public customAudio treasureCollectedFx;
	public customAudio treasureLostFx;
	public customAudio comboLowFx;
	public customAudio comboMidFx;
	public customAudio comboHighFx;

	void Awake ()
	{
		// Keeps the channels and music alive across scene loads.
		DontDestroyOnLoad (gameObject);
		
		GameControl.audioPlayer = this;
		
		fadeTimers = new float[players.Length];
		audioChannels = players.Length;

		if (players.Length == 0) {
			Debug.LogError ("audio source reference is null. Fix the AudioPlayer script reference !");
		}
		
		if (bgmPlayer == null) {
			Debug.LogError ("bgm audio source reference is null. Fix the AudioPlayer script reference !");
		}
	}
	
	void Start ()
	{
	}

	void Update ()
	{
		if (Input.GetKeyUp (KeyCode.Alpha1)) {
			GameControl.audioPlayer.pointsRush.play ();
		}
		
		if (Input.GetKeyUp (KeyCode.Alpha2)) {
			GameControl.audioPlayer.pointsRush.play (3.915f, 0);
		}
		
		if (Input.GetKeyUp (KeyCode.Alpha3)) {
			GameControl.audioPlayer.pointsRush.play (3.915f * 2, 0);
		}
		
		// Each frame volume falls by deltaTime/fadeTimer, so from volume 1 a 0.3 s fade at 60 fps
		// drops about 0.056 per frame and ends after roughly 18 frames. The channel is then
		// stopped at its low volume, and play sets the volume back to 1.
		for (int i=0; i<players.Length; i++) {
			if (fadeTimers [i] > 0) {
				if (players [i].volume > Time.deltaTime / fadeTimers [i]) {
					players [i].volume -= Time.deltaTime / fadeTimers [i];
				} else {
					fadeTimers [i] = 0;	
					players [i].Stop ();
				}
			}
		}
	}
	
	public void loadBGM ()
	{
		if (bgmPlayer == null || bgm.Length == 0) {
			return;
		}
		
		// The int overload of Random.Range excludes its upper bound, so any index from 0 to
		// Length-1 can be chosen.
		bgmPlayer.clip = bgm [UnityEngine.Random.Range (0, bgm.Length)];
		
		if (GameControl.enableMusic == true && bgmPlayer.clip != null) {
			bgmPlayer.loop = true;
		}
		
		toggleBGM (GameControl.enableMusic);
	}
	
	public void stopBG ()
	{
		this.bgmPlayer.Stop ();
	}
	
	public void loadLobby ()
	{
		if (bgmPlayer == null || lobby.Length == 0) {
			return;
		}
		
		bgmPlayer.GetComponent<AudioSource> ().clip = lobby [UnityEngine.Random.Range (0, lobby.Length)];
		
		if (GameControl.enableMusic == true && bgmPlayer.clip != null) {
			bgmPlayer.loop = true;
		}
		
		toggleBGM (GameControl.enableMusic);	
	}

	/// <summary>
	/// Pause keeps the playback position, so a later Play resumes the track where it stopped.
	/// </summary>
	public void setBGM ()
	{
		if (bgmPlayer.clip != null) {
			if (GameControl.enableMusic == true) {
				bgmPlayer.Play ();
			} else {
				bgmPlayer.Pause ();
			}
		}
	}

	/// <summary>
	/// Only plays or pauses the track; GameControl.enableMusic is left unchanged.
	/// </summary>
	public void toggleBGM (bool status)
	{	
		if (bgmPlayer.GetComponent<AudioSource> ().clip != null) {
			
			if (status == true) {
				bgmPlayer.Play ();
			} else {
				bgmPlayer.Pause ();
			}
			
		}
	}
	
	public void toggleBGM ()
	{
		GameControl.enableMusic = !GameControl.enableMusic;
		setBGM ();
	}

	/// <summary>
	/// Only new plays check this flag; channels that are already sounding keep playing.
	/// </summary>
	public void toggleFX ()
	{
		GameControl.enableSoundFX = !GameControl.enableSoundFX;
	}
}
