/*
 * Serializable aggregate of twelve state sections (health, score, spins, effects, skins, bank,
 * world, lootboxes, sound, language, gravity and game time), each supplied whole.
 */
using System;

[Serializable]
public class Profile
{
	public Health Health;
	public Score Score;
	public Spin Spin;
	public Effect EffectHolder;
	public Skin Skin;
	public Bank Bank;
	public World World;
	public Lootboxery Lootboxery;
	public Sound Sound;
	public Language Language;
	public Gravity Gravity;
	public GameTime GameTime;

	/// <summary>
	/// Assigns each part as given; nothing is created or checked here.
	/// </summary>
	public Profile(Health health, Score score, Spin spin, Effect effectHolder, Skin skin, Bank bank, World world, Lootboxery lootboxery, Sound sound, Language language, Gravity gravity, GameTime gameTime)
	{
		this.Health = health;
		this.Score = score;
		this.Spin = spin;
		this.EffectHolder = effectHolder;
		this.Skin = skin;
		this.Bank = bank;
		this.World = world;
		this.Lootboxery = lootboxery;
		this.Sound = sound;
		this.Language = language;
		this.Gravity = gravity;
		this.GameTime = gameTime;
	}
}
