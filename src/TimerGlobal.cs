/*
 * Static state shared by the play-time counter, the vote prompt and the level to load afterwards.
 */
using UnityEngine;

public static class TimerGlobal 
{
    public static float timeSinceStartUp;
    public static bool voted, timeToVote;
    public static TimerHandler timerHandler;
    
    public static string nextLevelToLoad;
    public static int nextLevelToLoadNumber;
}
