/*
 * Static, app-wide store for achievement progress, run rewards and first-run flags. It pairs
 * per-enemy kill counters with dictionaries that map an int key to an Achievement for each enemy
 * type, plus a string-keyed boss table and an int-keyed finished-level table. Tutorial scripts
 * write into it: the tutorial level grants five potions, and the menu tutorial clears
 * firstTimeMenu.
 */
using UnityEngine;
using System.Collections.Generic;

public static class MobileStats 
{
    #region Achievements
    
    public enum achievNameList
    {
    	experienceLevel10, experienceLevel20, experienceLevel30,
    	currency1000Gold, currency10000Gold, currency100000Gold
    }
     
    /// <summary>
    /// Zero-based: scene names add one to it, so tier 0 opens the menu scene ending in 1.
    /// </summary>
    public static int currentTier;
       
    public static AchievementWindowBehaviour windowBehaviour;       
    public static AchievementHandler achievementHandler;
    public static Achievement[] achievList;
    public static bool firstTimePlaying, firstTimeMenu, firstTimeSkills, firstTimeShopping;
    public static float achievementPoints;
    
    public static float bombersKilled,
        lancersKilled,
        soldiersKilled,
        archersKilled,
        beeMagesKilled,
        eatersKilled,
        hulksKilled,
        
        eliteSoldiersKilled,
        eliteArchersKilled,
        eliteBeeMagesKilled,
        eliteEatersKilled,
        eliteHulksKilled;
    public static int potions, potionsBought;
    public static float goldToReceive, moneyToReceive, experienceToReceive;
    
    public static Dictionary<int, Achievement> bombersKilledAchievements;
    public static Dictionary<int, Achievement> lancersKilledAchievements;
    public static Dictionary<int, Achievement> soldiersKilledAchievements;
    public static Dictionary<int, Achievement> archersKilledAchievements;
    public static Dictionary<int, Achievement> beeMagesKilledAchievements;
    public static Dictionary<int, Achievement> eatersKilledAchievements;
    public static Dictionary<int, Achievement> hulksKilledAchievements;
    
    public static Dictionary<string, Achievement> bossKilledAchievements;
    
    public static Dictionary<int, Achievement> levelFinished;
    
    
    
    /// <summary>
    /// These flags share their names with the achievNameList members.
    /// </summary>
    public static bool experienceLevel10;
    public static bool experienceLevel20;
    public static bool experienceLevel30;
    
    public static bool currency1000Gold;
    public static bool currency10000Gold;
    public static bool currency100000Gold;
    #endregion
}
