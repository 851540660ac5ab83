/*
 * Keeps one lazily created SoundManager that loads clips from Resources under "sounds/" into a
 * name-keyed table and plays them through bgmSource and sfxSource, which this class never sets.
 * Cache must run first, because PlayBgm and PlaySfx only look clips up in that table and return
 * silently on a miss.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SoundManager {
	public delegate void OnLoaded();
	/// <summary>
	/// Raised by Cache on the first load and on every later call, so listeners are notified either
	/// way.
	/// </summary>
	public OnLoaded OnSoundCached;

	private static SoundManager _instance;
	
	/// <summary>
	/// Empty means no background clip is playing.
	/// </summary>
	private string bgmName = string.Empty;
	private Hashtable soundMap;

	public static string SfxTap = "zero_game_tap_sfx";
	public static string Bgm = "zero_game_bgm";
	public static string SfxPlay = "zero_play_button_sfx";
	public static string SfxComplete = "zero__puzzle_complete_sfx";
	public static string SfxForward = "zero_game_forward_sfx";
	public static string SfxBackward = "zero_game_back_sfx";
	public static string SfxUndo = "undo_sfx";
	public static string SfxRedo = "redo_sfx";

	public AudioListener listener;
	public AudioSource bgmSource;
	public List<AudioSource> sfxSource;
	private int sfxIndex = 0;
	
	private bool isCached;
	
	public SoundManager() {
		soundMap = new Hashtable();
	}

	public static SoundManager i {
		get {
			if (_instance == null) {
				_instance = new SoundManager();
			}			
			return _instance;	
		}
	}

	public void ResetIndex() {
		sfxIndex = 0;
	}

	public void Cache() {
		ResetIndex();

		if (isCached) {
			if (OnSoundCached != null) OnSoundCached();
			return;
		}

		CacheSound(SfxTap);
		CacheSound(Bgm);
		CacheSound(SfxPlay);
		CacheSound(SfxComplete);
		CacheSound(SfxForward);
		CacheSound(SfxBackward);

		isCached = true;

		if (OnSoundCached != null) OnSoundCached();
	}

	public void CacheSound(string name) {
		// A failed load stores null, so a later call tries loading again.
		if (soundMap[name] != null) return;

		AudioClip soundClip = (AudioClip)Resources.Load("sounds/" + name, typeof(AudioClip));
		soundMap[name] = soundClip;
		
		Debug.Log("CacheSound : " + soundMap[name]);
	}

	public void StopBgm() {
		bgmName = string.Empty;
		if (bgmSource != null) {
			bgmSource.Stop();
		}
	}
	
	public void PlayBgm(string name) {
		if (!ZeroUserData.i.IsSoundEnabled()) return;

		// The argument is overwritten, so the Bgm clip is played whatever is passed. A repeat call
		// while it plays does nothing until StopBgm clears bgmName.
		name = SoundManager.Bgm;
		if (bgmName == name) return;

		AudioClip audioClip = (AudioClip)soundMap[name];
		if (audioClip == null)
		{
			return;
		}

		bgmSource.clip = audioClip;
		bgmSource.loop = true;
		bgmSource.Play();
		
		bgmName = name;
	}

	public void PlaySfx(string name)
	{
		if (!ZeroUserData.i.IsSoundEnabled()) return;

		if (sfxSource == null) return;
		
		AudioSource audioSource = sfxSource[sfxIndex];
		// A null slot falls back to slot 0, and the index still advances.
		if (audioSource == null) {
			audioSource = sfxSource[0];
		}

		AudioClip audioClip = (AudioClip)soundMap[name];
		if (audioClip == null)
		{
			return;
		}

		// Advances only when a clip was found; with three sources, successive sounds use slots 0,
		// 1, 2, 0.
		sfxIndex++;
		if (sfxIndex >= sfxSource.Count) {
			sfxIndex = 0;
		}

		audioSource.clip = audioClip;
		audioSource.loop = false;
		audioSource.Play();
	}
}
