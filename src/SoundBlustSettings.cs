/*
 * Asset of volume and rate tuning numbers, with no logic.
 */
using UnityEngine;

public class SoundBlustSettings : ScriptableObject
{
	public float Rate;
	public float MaxVolume;
	public float MediumVolume;
	public float MinVolume;
	public float VolumeSpread;
}
