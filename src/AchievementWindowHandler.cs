/*
 * Builds the achievements list screen from MobileStats. Each achievement becomes a prefab instance
 * laid out in a two-column grid, filled with localized text, and greyed out while still locked.
 * Start places the level, enemy-kill and boss groups in a fixed order. Both Place methods share
 * the side and rows state, so each group continues the same grid. FillInfos adds up the placed
 * entries, their points and the unlocked ones, and Start writes the scroll settings and the two
 * summary texts only after every group is placed.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class AchievementWindowHandler : MonoBehaviour {

/// <summary>
/// Horizontal distance of each column from the centre; entries sit at +offsetSides or -offsetSides.
/// </summary>
public float offsetSides;
/// <summary>
/// Vertical spacing between rows; it is also handed to the scroll as its item distance.
/// </summary>
public float offsetHeight;
public GameObject achievementPrefab;

public Texture2D offBackground;

public ScrollableObject scroll;
public TextMesh diamondsEarned;
public TextMesh achievementsEarned;

private Transform myTransform;
private float totalPoints;
private float earnedPoints;
private int earnedAcheivements;

private Color greyColor;
/// <summary>
/// False puts the next entry at +offsetSides; true puts it at -offsetSides and ends that row.
/// </summary>
private bool side;
private int rows;
/// <summary>
/// Counts every placed entry, locked or not.
/// </summary>
private int totalItens;

void Start()
{
	myTransform = transform;
	greyColor = new Color(0.2f, 0.2f, 0.2f, 1.0f);

	for(int i = 0; i < MobileStats.levelFinished.Count; ++i)
	{
		// Level achievements are looked up with keys starting at 1, and the kill groups with keys
		// starting at 0; a key missing from a dictionary throws KeyNotFoundException and stops the
		// rest of Start.
		PlaceAchievementWindow(MobileStats.levelFinished, i + 1);
	}
	for(int i = 0; i < MobileStats.soldiersKilledAchievements.Count; ++i)
	{
		PlaceAchievementWindow(MobileStats.soldiersKilledAchievements, i);
	}
	for(int i = 0; i < MobileStats.archersKilledAchievements.Count; ++i)
	{
		PlaceAchievementWindow(MobileStats.archersKilledAchievements, i);
	}
	for(int i = 0; i < MobileStats.lancersKilledAchievements.Count; ++i)
	{
		PlaceAchievementWindow(MobileStats.lancersKilledAchievements, i);
	}
	for(int i = 0; i < MobileStats.bombersKilledAchievements.Count; ++i)
	{
		PlaceAchievementWindow(MobileStats.bombersKilledAchievements, i);
	}
	for(int i = 0; i < MobileStats.beeMagesKilledAchievements.Count; ++i)
	{
		PlaceAchievementWindow(MobileStats.beeMagesKilledAchievements, i);
	}
	for(int i = 0; i < MobileStats.eatersKilledAchievements.Count; ++i)
	{
		PlaceAchievementWindow(MobileStats.eatersKilledAchievements, i);
	}
	for(int i = 0; i < MobileStats.hulksKilledAchievements.Count; ++i)
	{
		PlaceAchievementWindow(MobileStats.hulksKilledAchievements, i);
	}
	for(int i = 0; i < MobileStats.bossKilledAchievements.Count; ++i)
	{
		// Boss achievements are keyed by name: positions 0 to 2 map to the three boss keys, and
		// any further entries are not placed.
		switch(i)
		{
			case 0:
				PlaceAchievementStringWindow(MobileStats.bossKilledAchievements, "olinad");
				break;
			case 1:
				PlaceAchievementStringWindow(MobileStats.bossKilledAchievements, "columbus");
				break;
			case 2:
				PlaceAchievementStringWindow(MobileStats.bossKilledAchievements, "smithson");
				break;
		}
	}
	// With two entries per row the row count rounds up, e.g. 7 entries give CeilToInt(3.5) = 4
	// rows.
	scroll.totalItens = Mathf.CeilToInt(totalItens * 0.5f);
	scroll.objectDistance = offsetHeight;
	scroll.objectsVisible = 5;

	StringBuilder strBuilder = new StringBuilder();
	// The summaries are written last because FillInfos finishes totalling only after every group
	// is placed.
	strBuilder.AppendFormat(LanguageDictionary.stringValues["medals-earned-word"], earnedPoints.ToString (), totalPoints.ToString ());
	diamondsEarned.text = strBuilder.ToString();

	StringBuilder unlockedBuilder = new StringBuilder();
	unlockedBuilder.AppendFormat(LanguageDictionary.stringValues["medals-unlocked-word"], earnedAcheivements.ToString(), totalItens.ToString ());
	achievementsEarned.text = unlockedBuilder.ToString();
}

void PlaceAchievementWindow(Dictionary<int, Achievement> dictionary, int index)
{
	GameObject instance = Instantiate(achievementPrefab, myTransform.position, Quaternion.Euler(0, 180.0f, 0)) as GameObject;
	instance.transform.parent = myTransform;
	// Entries alternate columns, and rows grows only after the second entry of each pair: entries
	// 0 and 1 share row 0 at y 0, entries 2 and 3 share row 1 at y -offsetHeight.
	if (side)
	{
		instance.transform.localPosition = new Vector3(-offsetSides, -offsetHeight * rows, 0.0f);
		rows++;
	}
	else
	{
		instance.transform.localPosition = new Vector3(offsetSides, -offsetHeight * rows, 0.0f);
	}
	instance.transform.localScale = Vector3.one;
	side = !side;
	
	AchievementItemHandler achievHandler = instance.GetComponent<AchievementItemHandler>();
	
	FillInfos(achievHandler, dictionary[index].text, dictionary[index].points, dictionary[index].unlocked);
}

/// <summary>
/// Uses the same placement and shared grid state as PlaceAchievementWindow, for dictionaries keyed
/// by boss name.
/// </summary>
void PlaceAchievementStringWindow(Dictionary<string, Achievement> dictionary, string index)
{
	GameObject instance = Instantiate(achievementPrefab, myTransform.position, Quaternion.Euler(0, 180.0f, 0)) as GameObject;
	instance.transform.parent = myTransform;
	if (side)
	{
		instance.transform.localPosition = new Vector3(-offsetSides, -offsetHeight * rows, 0.0f);
		rows++;
	}
	else
	{
		instance.transform.localPosition = new Vector3(offsetSides, -offsetHeight * rows, 0.0f);
	}
	instance.transform.localScale = Vector3.one;
	side = !side;
	
	AchievementItemHandler achievHandler = instance.GetComponent<AchievementItemHandler>();
	
	FillInfos(achievHandler, dictionary[index].text, dictionary[index].points, dictionary[index].unlocked);
}

void FillInfos(AchievementItemHandler achievHandler, string text, float points, bool unlocked)
{
	StringBuilder strBuilder = new StringBuilder();
	totalItens++;
	totalPoints += points;
	// Text
	achievHandler.description.text = LanguageDictionary.stringValues[text];
	// Points
	string pluralSuffix = points != 1.0f ? "s" : string.Empty;

	// Unlocked entries use the "earned" format and locked ones the "worth" format; both get the
	// same value and suffix.
	if(unlocked)
	{
		strBuilder.AppendFormat(LanguageDictionary.stringValues["medals-value-earned"], points.ToString (), pluralSuffix);
	}
	else
	{
		strBuilder.AppendFormat(LanguageDictionary.stringValues["medals-value-worth"], points.ToString (), pluralSuffix);
	}
	
	achievHandler.points.text = strBuilder.ToString();
	
	// Mark the achievement to be unlocked or not
	achievHandler.icon.active = unlocked;
	
	// Locked entries are dimmed with dark grey text and the offBackground texture. Only unlocked
	// entries add to earnedPoints and earnedAcheivements.
	if(!unlocked)
	{
		achievHandler.description.renderer.material.color = greyColor;
		achievHandler.points.renderer.material.color = greyColor;
		achievHandler.background.material.mainTexture = offBackground;


	}
	else
	{
		earnedPoints += points;
		earnedAcheivements++;
	}
}

}
