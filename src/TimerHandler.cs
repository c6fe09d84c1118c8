/*
 * Counts play time in seconds and raises the vote prompt once 700 seconds have passed, unless the
 * player has already voted. The object survives scene loads and registers itself in TimerGlobal,
 * so buttons can restart the countdown later.
 */
using UnityEngine;
using System.Collections;

public class TimerHandler : MonoBehaviour 
{
    bool runningCoroutine;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        
        TimerGlobal.timerHandler = this;
        // An empty name and -1 mean that no level is pending, and TimerVoteButton then falls back
        // to the menu.
        TimerGlobal.nextLevelToLoad = string.Empty;
        TimerGlobal.nextLevelToLoadNumber = -1;
        if(!runningCoroutine)
        {
            // Start the timer
            StartCoroutine(CountTime(700f - TimerGlobal.timeSinceStartUp));
            StartCoroutine(AddTime());
            runningCoroutine = true;
        }
    }

    /// <summary>
    /// With timeSinceStartUp at 640, the first wait is 60 seconds.
    /// </summary>
    IEnumerator CountTime(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        if(!TimerGlobal.voted)
        {
            // Time is up, ask the player to vote
            TimerGlobal.timeToVote = true;
            TimerGlobal.timeSinceStartUp = 0;
        }
    }

    public void CallCountdown(float waitTime)
    {
        StartCoroutine(CountTime(waitTime));
    }

    IEnumerator AddTime()
    {
        yield return new WaitForSeconds(1f);
        // Each tick starts a fresh coroutine, so the counting stops for good once voted is set.
        if(!TimerGlobal.voted)
        {
            TimerGlobal.timeSinceStartUp++;
            StartCoroutine(AddTime());
        }
    }

}
