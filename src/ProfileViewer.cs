/*
 * Gets the Profile by Zenject method injection, logs its current language and keeps it visible in
 * the Inspector.
 */
using UnityEngine;
using Zenject;

public class ProfileViewer : MonoBehaviour {
	[SerializeField] private Profile profile;
	
	
	[Inject]
	public void Construct(Profile profile) {
		Debug.Log(profile.Language.CurrentLanguage);
		this.profile = profile;
	}
}
