/*
 * At Start, replaces its renderer's main texture with the localized image stored under keyString.
 */
using UnityEngine;

public class LanguageImageTranslator : MonoBehaviour {

	public string keyString;

	void Start () {
		renderer.material.mainTexture = LanguageDictionary.stringImages[keyString];
	}
}
