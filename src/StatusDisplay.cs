using UnityEngine;
using System.Collections;

/// <summary>
/// The end-of-level screen, on "LevelFinishHolder". Its window opens once the interface has moved
/// out, then its lines appear one by one; OnSkip shows them all at once. The window's menu button
/// is a SceneChangerCaller.
/// </summary>
public class StatusDisplay : MonoBehaviour {
	
	public GameObject window;
	
	/* In the order they appear: cleared or failed, gold, diamonds and experience received, level
	 * up, and the skills the level unlocks. */
	public TextMesh resultText;
	public TextMesh goldText;
	public TextMesh diamondText;
	public TextMesh experienceText;
	public TextMesh levelUpText;
	public TextMesh unlockText;
	
	public float timeBetweenLines = 0.5f;
	
	private TextMesh[] lineTexts;
	private string[] lines;
	
	void Awake () {
		window.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Called by LevelHandler once the rewards are credited; oldLevel is the level before them.
	/// </summary>
	public void ShowStatus (float oldLevel) {
		bool levelUp = PlayerStats.playerLevel > oldLevel;
		
		lineTexts = new TextMesh[] { resultText, goldText, diamondText, experienceText, levelUpText, unlockText };
		lines = new string[] {
			LanguageDictionary.stringValues[MobileGlobal.levelLost ? "game-level-failed" : "game-level-cleared"],
			MobileStats.goldToReceive.ToString(),
			MobileStats.moneyToReceive.ToString(),
			MobileStats.experienceToReceive.ToString(),
			levelUp ? LanguageDictionary.stringValues["game-level-up"] : string.Empty,
			levelUp ? UnlockText(oldLevel, PlayerStats.playerLevel, true) : UnlockText(PlayerStats.playerLevel, PlayerStats.playerLevel + 1, false)
		};
		
		StartCoroutine(ShowLines());
	}
	
	/* The skills whose levelRequired is above fromLevel and up to toLevel, one a line: as
	 * unlocked after a level up, else under "On level toLevel you will unlock:". */
	string UnlockText (float fromLevel, float toLevel, bool levelUp) {
		string text = string.Empty;
		foreach(SkillTemplate skill in PlayerStats.skillList) {
			if(skill.levelRequired > fromLevel && skill.levelRequired <= toLevel) {
				if(levelUp) {
					// A skill that has a lower spellLevel of the same id is an upgrade.
					bool upgrade = false;
					foreach(SkillTemplate other in PlayerStats.skillList)
						if(other.id == skill.id && other.spellLevel < skill.spellLevel)
							upgrade = true;
					text += LanguageDictionary.stringValues[upgrade ? "game-new-upgrade-unlocked" : "game-new-skill-unlocked"] + " ";
				}
				text += LanguageDictionary.stringValues[skill.skillName] + " - " +
					LanguageDictionary.stringValues["game-skill-type-" + skill.skillType] + ", " +
					LanguageDictionary.stringValues["game-skill-class-" + skill.skillClass.ToLower()] + "\n";
			}
		}
		if(!levelUp && text != string.Empty)
			text = string.Format(LanguageDictionary.stringValues["game-on-level"], toLevel) + "\n" + text;
		return text;
	}
	
	IEnumerator ShowLines () {
		while(!MobileGlobal.levelEnded)
			yield return null;
		
		window.SetActiveRecursively(true);
		for(int i = 0; i < lines.Length; i++) {
			lineTexts[i].text = lines[i];
			yield return new WaitForSeconds(timeBetweenLines);
		}
	}
	
	/// <summary>
	/// Sent by the tutorial once the level is finished: the whole screen at once.
	/// </summary>
	void OnSkip () {
		StopAllCoroutines();
		window.SetActiveRecursively(true);
		for(int i = 0; i < lines.Length; i++)
			lineTexts[i].text = lines[i];
	}
}
