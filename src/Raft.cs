/*
 * Drives the Rigidbody2D of the Raft-tagged object: each defeated boss raises its mass within
 * limits, game over restores the minimum, and spin is capped every frame. That object must exist
 * when this is constructed.
 */
using System;
using UniRx;
using UnityEngine;

[Serializable]
public class Raft
{
	[Serializable]
	public class Settings
	{
		public float MassIncreaseRate;
		public float MinMass;
		public float MaxMass;
		public float MaxAngularVelocity;
	}

	private Settings settings;
	private Rigidbody2D rb;
	private ReactiveProperty<float> CurrentMass;
	private ReactiveProperty<float> CurrentAngularDrag;

	public Raft(Settings settings)
	{
		this.settings = settings;

		EventSystem.Default.AddListener<BossDefeatedEvent>(OnBossDefeat);
		EventSystem.Default.AddListener<GameOverEvent>(OnGameOver);
		GameObject raft = GameObject.FindGameObjectWithTag("Raft");
		rb = raft.GetComponent<Rigidbody2D>();

		// Starts at MinMass; the subscription below pushes the value to the body at once and on
		// every change.
		CurrentMass = new ReactiveProperty<float>(settings.MinMass);

		// Every frame, spin either way is clamped to MaxAngularVelocity.
		Observable
			.EveryUpdate()
			.Select(_ => rb.angularDrag)
			.Subscribe(value =>
			{
				rb.angularVelocity = Mathf.Clamp(rb.angularVelocity, -settings.MaxAngularVelocity, settings.MaxAngularVelocity);
			});

		CurrentMass.Subscribe((value) => { rb.mass = value; });
	}

	private void OnGameOver(GameOverEvent e)
	{
		CurrentMass.Value = settings.MinMass;
	}


	private void OnBossDefeat(BossDefeatedEvent e)
	{
		// E.g. MinMass 1, MaxMass 3, rate 0.5: five defeats reach 3, and later ones stay there.
		CurrentMass.Value = Mathf.Clamp(CurrentMass.Value + settings.MassIncreaseRate, settings.MinMass, settings.MaxMass);
	}
}
