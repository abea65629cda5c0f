/*
 * Sound settings group clip storage with blast tuning; the two mute flags are reactive and start
 * unmuted.
 */
using System;
using JetBrains.Annotations;
using UniRx;
using UnityEngine;

[Serializable]
public class Sound
{
	[Serializable]
	public class Settings
	{
		public SoundStorage Storage;
		public SoundBlustSettings Blast;
	}

	public BoolReactiveProperty IsSoundMuted = new BoolReactiveProperty();
	public BoolReactiveProperty IsMusicMuted = new BoolReactiveProperty();
}
