/*
 * Owns three AudioSources on one new GameObject, for looping music, one-shot game sounds and UI
 * sounds, each routed to a mixer group from Sound.Settings. Clips are looked up by enum name in
 * two dictionaries filled once from the settings' sound and music nodes. The enable flags switch
 * the sources on or off, and filters switch between mixer snapshots.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using Random = UnityEngine.Random;

public class SoundSystem {
	private AudioSource musicSource;
	private AudioSource gameSource;
	private AudioSource uiSource;
	
	private List<AudioSource> audioSources;

	private AudioMixerSnapshot snapshotDefault;
	private AudioMixerSnapshot snapshotLowpass;

	private SoundPool soundPool;
	private MusicPool musicPool;

	/// <summary>
	/// Both flags start false, but the sources stay enabled until a setter calls
	/// UpdateSourcesState.
	/// </summary>
	private bool soundEnabled;
	private bool musicEnabled;

	public SoundSystem(Sound.Settings settings) {
		var soundObject = new GameObject("[SoundSource]");
		audioSources = new List<AudioSource>();
		
		musicSource = soundObject.AddComponent<AudioSource>();
		gameSource = soundObject.AddComponent<AudioSource>();
		uiSource = soundObject.AddComponent<AudioSource>();

		audioSources.Add(musicSource);
		audioSources.Add(gameSource);
		audioSources.Add(uiSource);
		
		musicSource.outputAudioMixerGroup = settings.Storage.GroupIngame;
		gameSource.outputAudioMixerGroup = settings.Storage.GroupIngame;
		uiSource.outputAudioMixerGroup = settings.Storage.GroupUI;

		snapshotDefault = settings.Storage.SnapshotDefault;
		snapshotLowpass = settings.Storage.SnapshotLowpass;

		soundPool = new SoundPool();
		musicPool = new MusicPool();
		
		// Dictionary.Add throws ArgumentException on a repeated name, so each name must occur once
		// in its node list.
		settings.Storage.soundNodes.ForEach(x => soundPool.Add(x.name, x.clip));
		settings.Storage.musicNodes.ForEach(x => musicPool.Add(x.name, x.clip));
	}

	public bool SoundEnabled {
		get => soundEnabled;
		set {
			soundEnabled = value;
			UpdateSourcesState();
		}
	}

	public bool MusicEnabled {
		// Music counts as on only while sound is on; SoundEnabled false with MusicEnabled true
		// still disables the music source.
		get => soundEnabled && musicEnabled;
		set {
			musicEnabled = value;
			UpdateSourcesState();
		}
	}
	
	public void ApplyFiter(SoundFilters filter) {
		switch (filter) {
			case SoundFilters.Bypass:
				ApplyBypass();
				break;
			case SoundFilters.Lowpass:
				ApplyLowpass();
				break;
			// Highpass and any other value leave the current snapshot unchanged.
			case SoundFilters.Highpass:
				break;
			default:
				break;
		}
	}
	
	public void PlayMusic(MusicName name, bool isLoop = true) {
		// The indexer throws KeyNotFoundException if the settings hold no clip for this name.
		musicSource.clip = musicPool[name];
		musicSource.loop = isLoop;
		musicSource.Play();
	}
	
	public void PlayGameSound(SoundName name, float volumeScale = 1f) {
		// PlayOneShot lets overlapping sounds share the source without cutting each other off.
		gameSource.PlayOneShot(soundPool[name], volumeScale);
	}
	
	public void PlayGameSound(AudioClip clip, float volumeScale = 1f) {
		gameSource.PlayOneShot(clip, volumeScale);
	}
	
	public void PlayUISound(SoundName name, float volumeScale = 1f) {
		uiSource.PlayOneShot(soundPool[name], volumeScale);
	}
	
	public void PlayRandom(params AudioClip[] clips) {
		// The integer Random.Range excludes its maximum, so each clip can be picked; an empty
		// array gives index 0 and throws.
		var index = Random.Range(0, clips.Length);
		gameSource.clip = clips[index];
		gameSource.Play();
	}

	private void ApplyLowpass() {
		// Transition times are in seconds: 0.5 into lowpass, 0.3 back to default.
		snapshotLowpass.TransitionTo(.5f);
	}

	private void ApplyBypass() {
		snapshotDefault.TransitionTo(.3f);
	}
	
	private void UpdateSourcesState() {
		gameSource.enabled = SoundEnabled;
		uiSource.enabled = SoundEnabled;
		musicSource.enabled = MusicEnabled;
	}
}

/// <summary>
/// Typed dictionaries from enum name to clip, filled by the SoundSystem constructor.
/// </summary>
internal class SoundPool : Dictionary<SoundName, AudioClip> {}

internal class MusicPool : Dictionary<MusicName, AudioClip> {}
