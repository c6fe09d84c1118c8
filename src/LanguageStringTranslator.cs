/*
 * At Start, fills the TextMesh with the localized string for stringKey, word-wrapping it so no
 * line exceeds charsBeforeLineBreak characters; a value of zero turns wrapping off.
 */
using UnityEngine;

public class LanguageStringTranslator : MonoBehaviour {
	
	public string stringKey;
	
	public int charsBeforeLineBreak;
	
	void Start () {
		
		string mainString = LanguageDictionary.stringValues[stringKey];

		if( charsBeforeLineBreak != 0 && mainString.Length > charsBeforeLineBreak ) {
			string restString = LanguageDictionary.stringValues[stringKey];
			
			mainString = string.Empty;
			
			// Each pass cuts at the last space inside the next charsBeforeLineBreak characters and
			// drops that space. For "hello big world" with a limit of 10, the first line is "hello
			// big" and "world" is left over.
			while (restString.Length > charsBeforeLineBreak) {
				string testString = restString.Substring(0,charsBeforeLineBreak);
				int breakPos = testString.LastIndexOf(' ');
				// A chunk with no space is broken hard at the limit.
				if (breakPos < 0) {
					mainString += testString + "\n";
					restString = restString.Substring(charsBeforeLineBreak);
					continue;
				}
				testString = testString.Substring(0,breakPos) + "\n";
				
				restString = restString.Substring(breakPos+1,restString.Length-(breakPos+1));
				
				mainString += testString;
			}
			
			mainString += restString;
		}
		
		GetComponent<TextMesh>().text = mainString;
	}
}
