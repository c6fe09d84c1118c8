/*
 * Static per-level counters for skill casts, hits, accuracy, damage and kills.
 */
using UnityEngine;

public static class SkillStats 
{
    public static int thisLevelCastedSkills, thisLevelHits;
    public static float thisLevelAccuracy, thisLevelDamageDone, thisLevelEnemiesKilled;
}
