/*
 * On click, records that a language was chosen and which one, applies it through
 * LanguageDictionary.SetLanguage, then loads the slot select scene.
 */
using UnityEngine;

public class LanguageSelector : MonoBehaviour {
	
	public string language;

	void OnMouseDown () {
		LanguageDictionary.languageSelected = true;
		LanguageDictionary.currentLanguage = language;
		LanguageDictionary.SetLanguage(language);
		StartCoroutine( SceneChanger.ChangeScene("0.2 - Slot Select") );
	}
}
