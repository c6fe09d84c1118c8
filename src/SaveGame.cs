/*
 * Persists game progress through PlayerPrefs by copying static fields of TimerGlobal,
 * LanguageDictionary, MobileStats, PlayerStats and SoundManager to and from string keys. A few
 * keys are global and shared by every slot. The rest are prefixed with slotChosen, so it must be
 * set before Load or Save runs, or those calls touch a different slot's keys. Load reads each
 * value with a fallback default, Save writes the same keys and then flushes them, and DeleteKeys
 * removes one slot's keys by an explicit prefix. Booleans are stored as ints, 1 for true and 0 for
 * false, and every key name must stay identical across the three methods.
 */
using UnityEngine;


public static class SaveGame
{
		/// <summary>
		/// Prefix concatenated directly onto each per-slot key with no separator, so with "s1" the
		/// gold key is "s1currency"; a null prefix concatenates as an empty string, leaving the
		/// bare key names.
		/// </summary>
		public static string slotChosen;
		/// <summary>
		/// Overwrites in-memory state from storage; any key never written for this slot yields its
		/// default, so a new slot starts at level 1 with 5 potions, "Slash" as basic skill and the
		/// "melee00"/"spell00" weapons.
		/// </summary>
		public static void Load()
		{
				// Global keys without the slot prefix, so play time, the voted flag and the
				// language settings are shared by all slots.
				TimerGlobal.timeSinceStartUp = PlayerPrefs.GetFloat("timeSinceStartUp", 0f);
				TimerGlobal.voted = PlayerPrefs.GetInt("gameVoted", 0) == 1 ? true : false;


				#region playerStats

				// Reset here, then replaced further down by the stored playerLevel, which defaults
				// to 1.
				PlayerStats.playerLevel = 0;

				// Finds the running DataStore by the "(Clone)" suffix Unity gives instantiated
				// objects and spawns a fresh one from Resources; Destroy takes effect at the end
				// of the frame, so both copies briefly coexist under the same name.
				Object.Destroy(GameObject.Find("DataStore(Clone)"));
				Object.Instantiate(Resources.Load("DataStore"));

				// Stored 1 maps to true; 0 or a missing key maps to false.
				LanguageDictionary.languageSelected = PlayerPrefs.GetInt("languageSelected", 0) == 1 ? true : false;
				LanguageDictionary.currentLanguage = PlayerPrefs.GetString("language", "en-us");
				// Applies the loaded language, "en-us" when none was saved, rather than only
				// storing the code.
				LanguageDictionary.SetLanguage(LanguageDictionary.currentLanguage);

				MobileStats.currentTier = PlayerPrefs.GetInt(slotChosen + "currentTier", 0);
				// Default 1 makes a fresh or deleted slot read as true for both first-time flags.
				MobileStats.firstTimePlaying = PlayerPrefs.GetInt(slotChosen + "FirstTimePlaying", 1) == 1 ? true : false;
				MobileStats.firstTimeMenu = PlayerPrefs.GetInt(slotChosen + "FirstTimeMenu", 1) == 1 ? true : false;


				// Save never writes this key, so the name comes from whatever stored it under the
				// same prefix, otherwise "Empty Slot".
				PlayerStats.slotName = PlayerPrefs.GetString(slotChosen + "slotName", "Empty Slot");
				// Gold lives under "currency" and diamonds under "currencyMoney"; Save and
				// DeleteKeys use these same names.
				PlayerStats.gold = PlayerPrefs.GetFloat(slotChosen + "currency", 0);
				PlayerStats.diamond = PlayerPrefs.GetFloat(slotChosen + "currencyMoney", 0);
				PlayerStats.playerLevel = PlayerPrefs.GetFloat(slotChosen + "playerLevel", 1);
				PlayerStats.playerExperience = PlayerPrefs.GetFloat(slotChosen + "playerExperience", 0);

				// A slot with no saved count starts with 5 potions.
				MobileStats.potions = PlayerPrefs.GetInt(slotChosen + "potions", 5);
				MobileStats.potionsBought = PlayerPrefs.GetInt(slotChosen + "potionsBought", 0);

				// Volumes and their Temp copies are per slot and default to 1.
				SoundManager.fxSoundVolume = PlayerPrefs.GetFloat(slotChosen + "fxSoundVolume", 1f);
				SoundManager.fxSoundVolumeTemp = PlayerPrefs.GetFloat(slotChosen + "fxSoundVolumeTemp", 1f);
				SoundManager.musicSoundVolume = PlayerPrefs.GetFloat(slotChosen + "musicSoundVolume", 1f);
				SoundManager.musicSoundVolumeTemp = PlayerPrefs.GetFloat(slotChosen + "musicSoundVolumeTemp", 1f);

				PlayerStats.skillBasicName = PlayerPrefs.GetString(slotChosen + "skillBasicName", "Slash");
				PlayerStats.skillSupportName = PlayerPrefs.GetString(slotChosen + "skillSupportName", "none");
				PlayerStats.skillAdvancedName = PlayerPrefs.GetString(slotChosen + "skillAdvancedName", "none");
				PlayerStats.skillUltimateName = PlayerPrefs.GetString(slotChosen + "skillUltimateName", "none");

				// Both default IDs contain "00", which the weapon loop below treats as owned.
				PlayerStats.mainHandWeapon = PlayerPrefs.GetString(slotChosen + "mainHandWeapon", "melee00");
				PlayerStats.offHandWeapon = PlayerPrefs.GetString(slotChosen + "offHandWeapon", "spell00");
				PlayerStats.meleeModifier = PlayerPrefs.GetFloat(slotChosen + "meleeModifier", 0f);
				PlayerStats.spellModifier = PlayerPrefs.GetFloat(slotChosen + "spellModifier", 0f);
				PlayerStats.healthModifierMelee = PlayerPrefs.GetFloat(slotChosen + "healthModifierMelee", 0f);
				PlayerStats.healthModifierSpell = PlayerPrefs.GetFloat(slotChosen + "healthModifierSpell", 0f);
		
				for (int i = 0; i < PlayerStats.weaponList.Length; i++)
				{
						// Contains matches "00" anywhere in the ID, so "melee00" and "melee100"
						// both count as owned without reading storage.
						if (PlayerStats.weaponList[i].weaponId.Contains("00"))
						{
								PlayerStats.weaponList[i].bought = true;
						}
						else
						{
								// Every other weapon reads prefix + weaponId + "Bought", e.g.
								// "s1melee02Bought" for slot "s1".
								PlayerStats.weaponList[i].bought = PlayerPrefs.GetInt(slotChosen + PlayerStats.weaponList[i].weaponId + "Bought", 0) == 1 ? true : false;
						}
					

				}

		#endregion




				#region mobileStats

				MobileStats.achievementPoints = PlayerPrefs.GetFloat(slotChosen + "achievementPoints", 0);

				MobileStats.bombersKilled = PlayerPrefs.GetFloat(slotChosen + "bombersKilled", 0);
				MobileStats.lancersKilled = PlayerPrefs.GetFloat(slotChosen + "lancersKilled", 0);
				MobileStats.soldiersKilled = PlayerPrefs.GetFloat(slotChosen + "soldiersKilled", 0);
				MobileStats.archersKilled = PlayerPrefs.GetFloat(slotChosen + "archersKilled", 0);
				MobileStats.beeMagesKilled = PlayerPrefs.GetFloat(slotChosen + "beeMagesKilled", 0);
				MobileStats.eatersKilled = PlayerPrefs.GetFloat(slotChosen + "eatersKilled", 0);
				MobileStats.hulksKilled = PlayerPrefs.GetFloat(slotChosen + "hulksKilled", 0);

				// Elite kill counters are restored, but unlike the normal counters they have no
				// achievement flag loops below.
				MobileStats.eliteSoldiersKilled = PlayerPrefs.GetFloat(slotChosen + "eliteSoldiersKilled", 0);
				MobileStats.eliteArchersKilled = PlayerPrefs.GetFloat(slotChosen + "eliteArchersKilled", 0);
				MobileStats.eliteBeeMagesKilled = PlayerPrefs.GetFloat(slotChosen + "eliteBeeMagesKilled", 0);
				MobileStats.eliteEatersKilled = PlayerPrefs.GetFloat(slotChosen + "eliteEatersKilled", 0);
				MobileStats.eliteHulksKilled = PlayerPrefs.GetFloat(slotChosen + "eliteHulksKilled", 0);

				// Only flags that are still false are read, so a flag already true in memory stays
				// true whatever the slot stores.
				for (int i = 0; i < PlayerStats.skillList.Length; i++)
				{
						if (!PlayerStats.skillList[i].bought)
						{
								// The key joins skillName and spellLevel, so "Slash" at level 2 in
								// slot "s1" is "s1Slash2Bought"; each name-and-level pair gets its
								// own key.
								PlayerStats.skillList[i].bought = PlayerPrefs.GetInt(slotChosen + PlayerStats.skillList[i].skillName + PlayerStats.skillList[i].spellLevel.ToString() + "Bought", 0) == 1 ? true : false;
						}

						if (!PlayerStats.skillList[i].unlocked)
						{
								PlayerStats.skillList[i].unlocked = PlayerPrefs.GetInt(slotChosen + PlayerStats.skillList[i].skillName + PlayerStats.skillList[i].spellLevel.ToString() + "Unlocked", 0) == 1 ? true : false;
						}

				}

				// Indices run 1 through Count inclusive, so levelFinished must hold entries at
				// 1..Count, and the key suffix equals the index, e.g. "s1levelFinished3".
				for (int i = 1; i <= MobileStats.levelFinished.Count; i++)
				{
					
						MobileStats.levelFinished[i].unlocked = PlayerPrefs.GetInt(slotChosen + "levelFinished" + i.ToString(), 0) == 1 ? true : false;
				}

		#endregion
				#region achievements

				// Achievement flags reuse the kill counter's key name plus an index, so
				// "s1lancersKilled0" is an int flag while "s1lancersKilled" holds the float count
				// read above.
				for (int i = 0; i < MobileStats.lancersKilledAchievements.Count; i++)
				{
						MobileStats.lancersKilledAchievements[i].unlocked = PlayerPrefs.GetInt(slotChosen + "lancersKilled" + i.ToString(), 0) == 1 ? true : false;
				}

				for (int i = 0; i < MobileStats.bombersKilledAchievements.Count; i++)
				{
						MobileStats.bombersKilledAchievements[i].unlocked = PlayerPrefs.GetInt(slotChosen + "bombersKilled" + i.ToString(), 0) == 1 ? true : false;
				}

				for (int i = 0; i < MobileStats.soldiersKilledAchievements.Count; i++)
				{
						MobileStats.soldiersKilledAchievements[i].unlocked = PlayerPrefs.GetInt(slotChosen + "soldiersKilled" + i.ToString(), 0) == 1 ? true : false;
				}

				for (int i = 0; i < MobileStats.archersKilledAchievements.Count; i++)
				{
						MobileStats.archersKilledAchievements[i].unlocked = PlayerPrefs.GetInt(slotChosen + "archersKilled" + i.ToString(), 0) == 1 ? true : false;
				}

				for (int i = 0; i < MobileStats.beeMagesKilledAchievements.Count; i++)
				{
						MobileStats.beeMagesKilledAchievements[i].unlocked = PlayerPrefs.GetInt(slotChosen + "beeMagesKilled" + i.ToString(), 0) == 1 ? true : false;
				}

				for (int i = 0; i < MobileStats.eatersKilledAchievements.Count; i++)
				{
						MobileStats.eatersKilledAchievements[i].unlocked = PlayerPrefs.GetInt(slotChosen + "eatersKilled" + i.ToString(), 0) == 1 ? true : false;
				}

				for (int i = 0; i < MobileStats.hulksKilledAchievements.Count; i++)
				{
						MobileStats.hulksKilledAchievements[i].unlocked = PlayerPrefs.GetInt(slotChosen + "hulksKilled" + i.ToString(), 0) == 1 ? true : false;
				}


				// Boss flags are looked up by fixed names in bossKilledAchievements and stored
				// under the name plus "Killed".
				MobileStats.bossKilledAchievements["olinad"].unlocked = PlayerPrefs.GetInt(slotChosen + "olinadKilled", 0) == 1 ? true : false;
				MobileStats.bossKilledAchievements["smithson"].unlocked = PlayerPrefs.GetInt(slotChosen + "smithsonKilled", 0) == 1 ? true : false;
				MobileStats.bossKilledAchievements["columbus"].unlocked = PlayerPrefs.GetInt(slotChosen + "columbusKilled", 0) == 1 ? true : false;


				// Three standalone flags, each stored as a 1/0 int and not derived from
				// playerLevel.
				MobileStats.experienceLevel10 = PlayerPrefs.GetInt(slotChosen + "experienceLevel10", 0) == 1 ? true : false;
				MobileStats.experienceLevel20 = PlayerPrefs.GetInt(slotChosen + "experienceLevel20", 0) == 1 ? true : false;
				MobileStats.experienceLevel30 = PlayerPrefs.GetInt(slotChosen + "experienceLevel30", 0) == 1 ? true : false;


		#endregion

		}


		/// <summary>
		/// Writes every value Load reads, except slotName, under the same keys and then flushes;
		/// slotChosen must already name the slot being written.
		/// </summary>
		public static void Save()
		{
				// Global keys written without the prefix, so every slot shares them.
				PlayerPrefs.SetInt("gameVoted", TimerGlobal.voted ? 1 : 0);
				PlayerPrefs.SetFloat("timeSinceStartUp", TimerGlobal.timeSinceStartUp);

				PlayerPrefs.SetInt("languageSelected", LanguageDictionary.languageSelected ? 1 : 0);
				PlayerPrefs.SetString("language", LanguageDictionary.currentLanguage);

				// Every key from here on carries the slotChosen prefix.
				PlayerPrefs.SetInt(slotChosen + "currentTier", MobileStats.currentTier);
				PlayerPrefs.SetInt(slotChosen + "FirstTimePlaying", MobileStats.firstTimePlaying ? 1 : 0);
				PlayerPrefs.SetInt(slotChosen + "FirstTimeMenu", MobileStats.firstTimeMenu ? 1 : 0);
			

				// These are floats written with SetFloat and read with GetFloat in Load; the write
				// and read types must stay paired.
				PlayerPrefs.SetFloat(slotChosen + "currency", PlayerStats.gold);
				PlayerPrefs.SetFloat(slotChosen + "currencyMoney", PlayerStats.diamond);
				PlayerPrefs.SetFloat(slotChosen + "playerLevel", PlayerStats.playerLevel);
				PlayerPrefs.SetFloat(slotChosen + "playerExperience", PlayerStats.playerExperience);

				PlayerPrefs.SetInt(slotChosen + "potions", MobileStats.potions);
				PlayerPrefs.SetInt(slotChosen + "potionsBought", MobileStats.potionsBought);

				PlayerPrefs.SetFloat(slotChosen + "fxSoundVolume", SoundManager.fxSoundVolume);
				PlayerPrefs.SetFloat(slotChosen + "fxSoundVolumeTemp", SoundManager.fxSoundVolumeTemp);
				PlayerPrefs.SetFloat(slotChosen + "musicSoundVolume", SoundManager.musicSoundVolume);
				PlayerPrefs.SetFloat(slotChosen + "musicSoundVolumeTemp", SoundManager.musicSoundVolumeTemp);

				PlayerPrefs.SetString(slotChosen + "skillBasicName", PlayerStats.skillBasicName);
				PlayerPrefs.SetString(slotChosen + "skillSupportName", PlayerStats.skillSupportName);
				PlayerPrefs.SetString(slotChosen + "skillAdvancedName", PlayerStats.skillAdvancedName);
				PlayerPrefs.SetString(slotChosen + "skillUltimateName", PlayerStats.skillUltimateName);

				PlayerPrefs.SetString(slotChosen + "mainHandWeapon", PlayerStats.mainHandWeapon);
				PlayerPrefs.SetString(slotChosen + "offHandWeapon", PlayerStats.offHandWeapon);
				PlayerPrefs.SetFloat(slotChosen + "meleeModifier", PlayerStats.meleeModifier);
				PlayerPrefs.SetFloat(slotChosen + "spellModifier", PlayerStats.spellModifier);
				PlayerPrefs.SetFloat(slotChosen + "healthModifierMelee", PlayerStats.healthModifierMelee);
				PlayerPrefs.SetFloat(slotChosen + "healthModifierSpell", PlayerStats.healthModifierSpell);
		
				// Also writes weapons whose IDs contain "00", though Load skips their stored value
				// and marks them bought anyway.
				for (int i = 0; i < PlayerStats.weaponList.Length; i++)
				{
						PlayerPrefs.SetInt(slotChosen + PlayerStats.weaponList[i].weaponId + "Bought", PlayerStats.weaponList[i].bought ? 1 : 0);

				}

				PlayerPrefs.SetFloat(slotChosen + "achievementPoints", MobileStats.achievementPoints);

				PlayerPrefs.SetFloat(slotChosen + "bombersKilled", MobileStats.bombersKilled);
				PlayerPrefs.SetFloat(slotChosen + "lancersKilled", MobileStats.lancersKilled);
				PlayerPrefs.SetFloat(slotChosen + "soldiersKilled", MobileStats.soldiersKilled);
				PlayerPrefs.SetFloat(slotChosen + "archersKilled", MobileStats.archersKilled);
				PlayerPrefs.SetFloat(slotChosen + "beeMagesKilled", MobileStats.beeMagesKilled);
				PlayerPrefs.SetFloat(slotChosen + "eatersKilled", MobileStats.eatersKilled);
				PlayerPrefs.SetFloat(slotChosen + "hulksKilled", MobileStats.hulksKilled);

				PlayerPrefs.SetFloat(slotChosen + "eliteSoldiersKilled", MobileStats.eliteSoldiersKilled);
				PlayerPrefs.SetFloat(slotChosen + "eliteArchersKilled", MobileStats.eliteArchersKilled);
				PlayerPrefs.SetFloat(slotChosen + "eliteBeeMagesKilled", MobileStats.eliteBeeMagesKilled);
				PlayerPrefs.SetFloat(slotChosen + "eliteEatersKilled", MobileStats.eliteEatersKilled);
				PlayerPrefs.SetFloat(slotChosen + "eliteHulksKilled", MobileStats.eliteHulksKilled);

				// Writes both flags for every skill entry, using the same name-plus-level keys
				// Load reads.
				for (int i = 0; i < PlayerStats.skillList.Length; i++)
				{
						PlayerPrefs.SetInt(slotChosen + PlayerStats.skillList[i].skillName + PlayerStats.skillList[i].spellLevel.ToString() + "Bought", PlayerStats.skillList[i].bought ? 1 : 0);
						PlayerPrefs.SetInt(slotChosen + PlayerStats.skillList[i].skillName + PlayerStats.skillList[i].spellLevel.ToString() + "Unlocked", PlayerStats.skillList[i].unlocked ? 1 : 0);

				}

				// Uses the same 1..Count range as Load, so the indices and key suffixes line up.
				for (int i = 1; i <= MobileStats.levelFinished.Count; i++)
				{
						PlayerPrefs.SetInt(slotChosen + "levelFinished" + i.ToString(), MobileStats.levelFinished[i].unlocked ? 1 : 0);
				}




				#region achievements

				// The loops run in a different order than in Load, but each key is independent, so
				// the order has no effect.
				for (int i = 0; i < MobileStats.bombersKilledAchievements.Count; i++)
				{
						PlayerPrefs.SetInt(slotChosen + "bombersKilled" + i.ToString(), MobileStats.bombersKilledAchievements[i].unlocked ? 1 : 0);
				}

				for (int i = 0; i < MobileStats.lancersKilledAchievements.Count; i++)
				{
						PlayerPrefs.SetInt(slotChosen + "lancersKilled" + i.ToString(), MobileStats.lancersKilledAchievements[i].unlocked ? 1 : 0);
				}

				for (int i = 0; i < MobileStats.soldiersKilledAchievements.Count; i++)
				{
						PlayerPrefs.SetInt(slotChosen + "soldiersKilled" + i.ToString(), MobileStats.soldiersKilledAchievements[i].unlocked ? 1 : 0);
				}

				for (int i = 0; i < MobileStats.archersKilledAchievements.Count; i++)
				{
						PlayerPrefs.SetInt(slotChosen + "archersKilled" + i.ToString(), MobileStats.archersKilledAchievements[i].unlocked ? 1 : 0);
				}

				for (int i = 0; i < MobileStats.beeMagesKilledAchievements.Count; i++)
				{
						PlayerPrefs.SetInt(slotChosen + "beeMagesKilled" + i.ToString(), MobileStats.beeMagesKilledAchievements[i].unlocked ? 1 : 0);
				}

				for (int i = 0; i < MobileStats.eatersKilledAchievements.Count; i++)
				{
						PlayerPrefs.SetInt(slotChosen + "eatersKilled" + i.ToString(), MobileStats.eatersKilledAchievements[i].unlocked ? 1 : 0);
				}

				for (int i = 0; i < MobileStats.hulksKilledAchievements.Count; i++)
				{
						PlayerPrefs.SetInt(slotChosen + "hulksKilled" + i.ToString(), MobileStats.hulksKilledAchievements[i].unlocked ? 1 : 0);
				}

		

                // Uses the same fixed boss names as Load; a boss added there needs matching lines
                // here and in DeleteKeys.
                PlayerPrefs.SetInt(slotChosen + "olinadKilled", MobileStats.bossKilledAchievements["olinad"].unlocked ? 1 : 0);
                PlayerPrefs.SetInt(slotChosen + "smithsonKilled", MobileStats.bossKilledAchievements["smithson"].unlocked ? 1 : 0);
                PlayerPrefs.SetInt(slotChosen + "columbusKilled", MobileStats.bossKilledAchievements["columbus"].unlocked ? 1 : 0);

				PlayerPrefs.SetInt(slotChosen + "experienceLevel10", MobileStats.experienceLevel10 ? 1 : 0);
				PlayerPrefs.SetInt(slotChosen + "experienceLevel20", MobileStats.experienceLevel20 ? 1 : 0);
				PlayerPrefs.SetInt(slotChosen + "experienceLevel30", MobileStats.experienceLevel30 ? 1 : 0);


		#endregion

				// Writes pending PlayerPrefs changes to disk now instead of leaving them until the
				// application quits.
				PlayerPrefs.Save();

				
		}


		/// <summary>
		/// Removes per-slot keys for the given prefix instead of slotChosen, so any slot can be
		/// cleared; global keys and the in-memory statics stay untouched, and the removed keys then
		/// read as their defaults in Load.
		/// </summary>
		public static void DeleteKeys(string slot)
		{
		
				PlayerPrefs.DeleteKey(slot + "currentTier");
				PlayerPrefs.DeleteKey(slot + "FirstTimePlaying");
				PlayerPrefs.DeleteKey(slot + "FirstTimeMenu");
				PlayerPrefs.DeleteKey(slot + "slotName");
				PlayerPrefs.DeleteKey(slot + "currency");
				PlayerPrefs.DeleteKey(slot + "currencyMoney");
				PlayerPrefs.DeleteKey(slot + "playerLevel");
				PlayerPrefs.DeleteKey(slot + "playerExperience");

				PlayerPrefs.DeleteKey(slot + "potions");
				PlayerPrefs.DeleteKey(slot + "potionsBought");

				PlayerPrefs.DeleteKey(slot + "fxSoundVolume");
				PlayerPrefs.DeleteKey(slot + "fxSoundVolumeTemp");
				PlayerPrefs.DeleteKey(slot + "musicSoundVolume");
				PlayerPrefs.DeleteKey(slot + "musicSoundVolumeTemp");

				PlayerPrefs.DeleteKey(slot + "skillBasicName");
				PlayerPrefs.DeleteKey(slot + "skillSupportName");
				PlayerPrefs.DeleteKey(slot + "skillAdvancedName");
				PlayerPrefs.DeleteKey(slot + "skillUltimateName");
		
				PlayerPrefs.DeleteKey(slot + "fxSoundVolume");
				PlayerPrefs.DeleteKey(slot + "musicSoundVolume");
				PlayerPrefs.DeleteKey(slot + "musicSoundVolumeTemp");
		
				PlayerPrefs.DeleteKey(slot + "mainHandWeapon");
				PlayerPrefs.DeleteKey(slot + "offHandWeapon");
				PlayerPrefs.DeleteKey(slot + "meleeModifier");
				PlayerPrefs.DeleteKey(slot + "spellModifier");
				PlayerPrefs.DeleteKey(slot + "healthModifierMelee");
				PlayerPrefs.DeleteKey(slot + "healthModifierSpell");
		
				// The key sets come from the current weaponList, skillList, levelFinished and
				// achievement lists, so keys written for entries no longer in those lists are not
				// removed.
				for (int i = 0; i < PlayerStats.weaponList.Length; i++)
				{
						PlayerPrefs.DeleteKey(slot + PlayerStats.weaponList[i].weaponId + "Bought");
				}

				PlayerPrefs.DeleteKey(slot + "achievementPoints");

				PlayerPrefs.DeleteKey(slot + "bombersKilled");
				PlayerPrefs.DeleteKey(slot + "lancersKilled");
				PlayerPrefs.DeleteKey(slot + "soldiersKilled");
				PlayerPrefs.DeleteKey(slot + "archersKilled");
				PlayerPrefs.DeleteKey(slot + "beeMagesKilled");
				PlayerPrefs.DeleteKey(slot + "eatersKilled");
				PlayerPrefs.DeleteKey(slot + "hulksKilled");

				PlayerPrefs.DeleteKey(slot + "eliteSoldiersKilled");
				PlayerPrefs.DeleteKey(slot + "eliteArchersKilled");
				PlayerPrefs.DeleteKey(slot + "eliteBeeMagesKilled");
				PlayerPrefs.DeleteKey(slot + "eliteEatersKilled");
				PlayerPrefs.DeleteKey(slot + "eliteHulksKilled");

				// Same name-plus-level key pattern as Save, so each skill's Bought and Unlocked
				// keys are both removed.
				for (int i = 0; i < PlayerStats.skillList.Length; i++)
				{
						PlayerPrefs.DeleteKey(slot + PlayerStats.skillList[i].skillName + PlayerStats.skillList[i].spellLevel.ToString() + "Bought");
						PlayerPrefs.DeleteKey(slot + PlayerStats.skillList[i].skillName + PlayerStats.skillList[i].spellLevel.ToString() + "Unlocked");
				}

				// The 1..Count range matches Load and Save, so each levelFinished key written for
				// a current entry is removed.
				for (int i = 1; i <= MobileStats.levelFinished.Count; i++)
				{

						PlayerPrefs.DeleteKey(slot + "levelFinished" + i.ToString());
				}

				#region achievements

				for (int i = 0; i < MobileStats.bombersKilledAchievements.Count; i++)
				{
						PlayerPrefs.DeleteKey(slot + "bombersKilled" + i.ToString());
				}

				for (int i = 0; i < MobileStats.lancersKilledAchievements.Count; i++)
				{
						PlayerPrefs.DeleteKey(slot + "lancersKilled" + i.ToString());
				}

				for (int i = 0; i < MobileStats.soldiersKilledAchievements.Count; i++)
				{
						PlayerPrefs.DeleteKey(slot + "soldiersKilled" + i.ToString());
				}

				for (int i = 0; i < MobileStats.archersKilledAchievements.Count; i++)
				{
						PlayerPrefs.DeleteKey(slot + "archersKilled" + i.ToString());
				}

				for (int i = 0; i < MobileStats.beeMagesKilledAchievements.Count; i++)
				{
						PlayerPrefs.DeleteKey(slot + "beeMagesKilled" + i.ToString());
				}

				for (int i = 0; i < MobileStats.eatersKilledAchievements.Count; i++)
				{
						PlayerPrefs.DeleteKey(slot + "eatersKilled" + i.ToString());
				}

				for (int i = 0; i < MobileStats.hulksKilledAchievements.Count; i++)
				{
						PlayerPrefs.DeleteKey(slot + "hulksKilled" + i.ToString());
				}



                // The boss keys use the same fixed names as Load and Save and are deleted
                // individually rather than in a loop.
                PlayerPrefs.DeleteKey(slot + "olinadKilled");
                PlayerPrefs.DeleteKey(slot + "smithsonKilled");
                PlayerPrefs.DeleteKey(slot + "columbusKilled");

				PlayerPrefs.DeleteKey(slot + "experienceLevel10");
				PlayerPrefs.DeleteKey(slot + "experienceLevel20");
				PlayerPrefs.DeleteKey(slot + "experienceLevel30");



		#endregion
		}




}
