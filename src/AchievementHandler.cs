/*
 * Credits achievement points and shows a popup for each unlock. Start registers this component and
 * its window in MobileStats. UnlockAchievement must run as a coroutine: it adds the points at
 * once, then hands the popup to AchievementAnimation.
 */
using UnityEngine;
using System.Collections;

public class AchievementHandler : MonoBehaviour {

public AchievementWindowBehaviour windowBehaviour;

void Start()
{
	MobileStats.windowBehaviour = windowBehaviour;
	MobileStats.achievementHandler = this;
}

public IEnumerator UnlockAchievement(string text, Texture2D icon, float points)
{
	MobileStats.moneyToReceive += points;
	MobileStats.achievementPoints += points;
	yield return new WaitForSeconds(0.0f);
	StartCoroutine(AchievementAnimation(text, icon, points));
}

IEnumerator AchievementAnimation(string text, Texture2D icon, float points)
{
	// Popups wait their turn: while "movement" is playing, this retries every second, so unlocks
	// that come close together are shown one after another.
	if (!MobileStats.windowBehaviour.gameObject.animation.IsPlaying("movement"))
	{
		MobileStats.windowBehaviour.PlayAnimation (text, icon, points);
	}
	else
	{
		yield return new WaitForSeconds(1.0f);
		StartCoroutine(AchievementAnimation(text, icon, points));
	}
}
}
