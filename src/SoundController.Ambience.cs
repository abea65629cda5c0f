/*
 * Stores the injected SoundSystem and starts the background ambience looping.
 */
using UnityEngine;
using Zenject;

public partial class SoundController {
	public SoundController(SoundSystem soundSystem) {
		this.soundSystem = soundSystem;
		
		this.soundSystem.PlayMusic(MusicName.BackgroundAmbience);
	}
}
