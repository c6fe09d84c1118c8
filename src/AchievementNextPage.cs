/*
 * Pages a ScrollableObject by one page per click and plays a click sound; the direction comes from
 * whether this object's name contains "Up" or "Down".
 */
using UnityEngine;

public class AchievementNextPage : MonoBehaviour {

public ScrollableObject scroll;
public int objectsPerPage;

void OnMouseDown()
{
	SoundManager.PlaySound(SoundManager.clipGenericClick, transform);
	if (name.Contains("Up"))
	{
		// One page is objectsPerPage times objectDistance times the target's y scale, e.g. 5 × 2 ×
		// 1.5 = 15 units.
		scroll.targetPosition -= new Vector3(0.0f,objectsPerPage * scroll.targetTransform.localScale.y * scroll.objectDistance,0.0f);
	}
	else if (name.Contains("Down"))
	{
		scroll.targetPosition += new Vector3(0.0f,objectsPerPage * scroll.targetTransform.localScale.y * scroll.objectDistance,0.0f);
	}
}

}
