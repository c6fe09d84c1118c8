using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game's content, held by the "DataStore" prefab: weapons, skills, medals and the experience
/// table. Kept across scenes; each new copy publishes its own lists, which Instantiate made fresh
/// from the prefab, so a slot always loads onto the shipped content.
/// </summary>
public class DataStore : MonoBehaviour
{
	public WeaponTemplate[] weaponList;
	public SkillTemplate[] skillList;
	/// <summary>
	/// Entry n - 1 is the experience that takes level n to n + 1.
	/// </summary>
	public float[] playerLevelList;
	
	/// <summary>
	/// One medal per level, published keyed from 1.
	/// </summary>
	public Achievement[] levelFinished;
	/// <summary>
	/// Kill medals at 10, 50, 100, 250, 500 and 1000, published keyed from 0.
	/// </summary>
	public Achievement[] bombersKilled;
	public Achievement[] lancersKilled;
	public Achievement[] soldiersKilled;
	public Achievement[] archersKilled;
	public Achievement[] beeMagesKilled;
	public Achievement[] eatersKilled;
	public Achievement[] hulksKilled;
	public Achievement olinadKilled;
	public Achievement smithsonKilled;
	public Achievement columbusKilled;
	
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		
		PlayerStats.weaponList = weaponList;
		PlayerStats.skillList = skillList;
		PlayerStats.playerLevelList = playerLevelList;
		
		MobileStats.levelFinished = Keyed(levelFinished, 1);
		MobileStats.bombersKilledAchievements = Keyed(bombersKilled, 0);
		MobileStats.lancersKilledAchievements = Keyed(lancersKilled, 0);
		MobileStats.soldiersKilledAchievements = Keyed(soldiersKilled, 0);
		MobileStats.archersKilledAchievements = Keyed(archersKilled, 0);
		MobileStats.beeMagesKilledAchievements = Keyed(beeMagesKilled, 0);
		MobileStats.eatersKilledAchievements = Keyed(eatersKilled, 0);
		MobileStats.hulksKilledAchievements = Keyed(hulksKilled, 0);
		
		MobileStats.bossKilledAchievements = new Dictionary<string, Achievement>();
		MobileStats.bossKilledAchievements.Add("olinad", olinadKilled);
		MobileStats.bossKilledAchievements.Add("smithson", smithsonKilled);
		MobileStats.bossKilledAchievements.Add("columbus", columbusKilled);
	}
	
	Dictionary<int, Achievement> Keyed(Achievement[] list, int firstKey)
	{
		Dictionary<int, Achievement> dictionary = new Dictionary<int, Achievement>();
		for (int i = 0; i < list.Length; i++)
		{
			dictionary.Add(firstKey + i, list[i]);
		}
		return dictionary;
	}
}
