/*
 * Tracks which characters are unlocked and selected. Construction creates one entry per
 * CharacterType, unlocks and selects Hipster, and listens for watched videos. Each video adds a
 * piece toward TvMan, which unlocks through the ad currency once its pieces reach its AdPrice in
 * SkinSetup.
 */
using System;
using System.Collections.Generic;
using System.Linq;

[Serializable]
public class Skin
{
	[Serializable]
	public class Settings
	{
		public SkinSetup SkinSetup;
	}

	public CharacterType SelectedCharacterName;
	public CharacterContext SelectedCharacter
	{
		get
		{
			return settings.SkinSetup.GetCharacter(SelectedCharacterName);
		}
	}
	public List<CharacterData> UnlockedCharacters
	{
		// Each call returns a freshly filtered list.
		get { return Characters.FindAll(x => x.IsUnlocked); }
	}
	public List<CharacterData> LockedCharacters
	{
		get { return Characters.FindAll(x => !x.IsUnlocked); }
	}
	
	public List<CharacterData> Characters;
	
	private Settings settings;

	public Skin(Settings settings)
	{
		this.settings = settings;
		Characters = new List<CharacterData>();
		foreach (CharacterType type in Enum.GetValues(typeof(CharacterType)))
		{
			Characters.Add(new CharacterData(type));
		}

		CharacterByType(CharacterType.Hipster).IsUnlocked = true;
		SelectedCharacterName = CharacterType.Hipster;
		
		EventSystem.Default.AddListener<EventVideoWatched>(OnVideoWatched);
	}
	public CharacterData CharacterByType(CharacterType type) => Characters.Find(x => x.Type == type);
	/// <summary>
	/// Matches a character whose Type has a SkinSetup node with this ID; IDs are array positions
	/// assigned when SkinSetup.GetCharacter first runs.
	/// </summary>
	public CharacterData CharacterByID(int id) => Characters.Find(x => settings.SkinSetup.CharacterNodes.ToList().Find(y => y.ID == id && y.Type == x.Type));
	public bool IsCharacterUnlocked(CharacterType character) => CharacterByType(character).IsUnlocked;

	public void UnlockCharacter(CharacterType character, Currency unlockCurrency)
	{
		CharacterByType(character).IsUnlocked = true;
		EventSystem.Default.Queue(EventSkinPurchase.New(character, unlockCurrency));
	}

	public void AddCharacterPiece(CharacterType type, int pieces = 1)
	{
		// Unlocked characters are absent from this list, so they gain no pieces.
		CharacterData skin = LockedCharacters.Find(x => x.Type == type);
		if (skin == null)
			return;
		skin.UnlockPieaces += pieces;
		// E.g. with AdPrice 3, the third piece unlocks the character and queues a purchase event.
		if (skin.UnlockPieaces >= settings.SkinSetup.GetCharacter(type).AdPrice)
		{
			UnlockCharacter(type, Currency.Ad);
			LockedCharacters.Remove(skin);
		}
	}

	private void OnVideoWatched(EventVideoWatched e)
	{
		AddCharacterPiece(CharacterType.TvMan);
	}
}
