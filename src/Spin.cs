/*
 * Holds the spin slots and spin count, pricing each spin higher as the count grows; a completed
 * spin advances the effect in the slot named by the event.
 */
using System;
using UniRx;
using UnityEngine;

[Serializable]
public class Spin
{
	[Serializable]
	public class Settings
	{
		public int SpinPrice;
		public int PriceAdditional;
		public SpinSetup SpinSetup;
		public Color ColorDefault;
		public Color ColorPositiveEffect;
		public Color ColorNegativeEffect;
	}

	public Slot[] Slots;
	public IntReactiveProperty CountSpin;
	public bool WasForceShown;
	private readonly Settings _settings;

	public Spin(Settings settings)
	{
		_settings = settings;

		int countSlots = _settings.SpinSetup.Slots.Length;
		// One slot per setup entry, each sharing these settings for its colors.
		Slot[] slots = new Slot[_settings.SpinSetup.Slots.Length];
		for (int i = 0; i < countSlots; i++)
		{
			slots[i] = new Slot(_settings.SpinSetup.Slots[i].Content, _settings);
		}

		CountSpin = new IntReactiveProperty();
		Slots = slots;
		EventSystem.Default.AddListener<EventSpinCompleted>(OnSpinCompleted);
	}

	public int CurrentSpinPrice
	{
		// E.g. SpinPrice 100, PriceAdditional 50 and CountSpin 2 give 200.
		get { return _settings.SpinPrice + _settings.PriceAdditional * CountSpin.Value; }
	}
	
	public void ResetSpin()
	{
		for (int i = 0; i < Slots.Length; i++)
			Slots[i].Reset();

		CountSpin.Value = 0;
		EventSystem.Default.Queue(new EffectsResetEvent());
	}

	private void OnSpinCompleted(EventSpinCompleted e)
	{
		// SlotID indexes Slots directly, so it must lie within the setup's slot count.
		Slots[e.SlotID].UpdateContent();
	}
}
