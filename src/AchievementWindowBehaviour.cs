/*
 * Shows the achievement popup: it fills in the localized title, the icon and the point line, then
 * plays the "movement" animation.
 */
using UnityEngine;
using System.Text;

public class AchievementWindowBehaviour : MonoBehaviour {

public TextMesh achString;
public Renderer achIcon;
public TextMesh achPoints;

void Awake()
{
	// With WrapMode.Once the clip stops at its end, so AchievementHandler's IsPlaying check can
	// release the next queued popup.
	this.animation["movement"].wrapMode = WrapMode.Once;
}

public void PlayAnimation(string achievementText, Texture2D achievementIcon, float achievementPoints)
{
	StringBuilder strBuilder = new StringBuilder();
	achString.text = LanguageDictionary.stringValues[achievementText];
	achIcon.material.mainTexture = achievementIcon;
	// Only exactly 1 point drops the suffix; 0, 2 or 2.5 points get "s".
	string pluralSuffix = achievementPoints != 1.0f ? "s" : string.Empty;
	strBuilder.AppendFormat(LanguageDictionary.stringValues["medals-value-earned"], achievementPoints.ToString (), pluralSuffix);
	achPoints.text = strBuilder.ToString();
	animation.Play("movement");
}
}
