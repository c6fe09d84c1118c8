/*
 * On click, ensures the DataStore and MusicMenu prefabs exist, loading them from Resources if
 * absent, then opens slot select, or the language scene if no language is chosen.
 */
using UnityEngine;

public class WebIntroSkip : MonoBehaviour {

	void OnMouseDown ()
	{
		// Instantiate names copies with "(Clone)", so this search stops a second instance being
		// made.
		if( GameObject.Find ("DataStore(Clone)") == null )
			Instantiate( Resources.Load( "DataStore" ) );

		if( GameObject.Find ("MusicMenu(Clone)") == null )
			Instantiate( Resources.Load( "MusicMenu" ) );

		if(LanguageDictionary.languageSelected)
			StartCoroutine( SceneChanger.ChangeScene("0.2 - Slot Select") );
		else
			StartCoroutine( SceneChanger.ChangeScene("0.1.5 - Language") );
	}
}
