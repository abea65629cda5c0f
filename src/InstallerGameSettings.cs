/*
 * Settings asset, created from the Installers menu, that holds each service's Settings block set
 * in the Inspector and binds each block as an instance, so constructors such as
 * SoundSystem(Sound.Settings) receive them.
 */
using UnityEngine;
using Zenject;

[CreateAssetMenu(fileName = "InstallerGameSettings", menuName = "Installers/InstallerGameSettings")]
public class InstallerGameSettings : ScriptableObjectInstaller<InstallerGameSettings>
{
	public Health.Settings Health;
	public Spin.Settings Spin;
	public Effect.Settings Effects;
	public Skin.Settings Skin;
	public Lootboxery.Settings Lootboxery;
	public Sound.Settings Sound;
	public Gravity.Settings Gravity;
	public Raft.Settings Raft;

	public override void InstallBindings()
	{
		Container.BindInstances(Health, Spin, Effects, Skin, Lootboxery, Sound, Gravity, Raft);
	}
}
