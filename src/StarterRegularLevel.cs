/*
 * Holds back enemy spawning in a regular or endless level until an intro animation has played.
 * Awake disables whichever enemy handler is present and parks the intro object far away. A
 * coroutine then waits one second, moves the intro into place and plays its clip. Once the clip
 * ends, it destroys the intro and re-enables the handler with levelStarted set.
 */
using UnityEngine;
using System.Collections;

public class StarterRegularLevel : StarterGame
{
    EnemyHandler enemyHandler;
    EnemyHandlerEndless enemyHandlerEndless;
    public GameObject levelStarter;
    
    protected override void Awake()
    {
        base.Awake();
        enemyHandler = GetComponent<EnemyHandler>();
        enemyHandlerEndless = GetComponent<EnemyHandlerEndless>();
        // Disabled here so no enemies spawn during the intro; StartSummoningMonsters turns it back
        // on. An endless level holds EnemyHandlerEndless instead.
        if(enemyHandler) enemyHandler.enabled = false;
        else enemyHandlerEndless.enabled = false;
        
        // Parked far from the play area so the intro stays out of the way during the first second.
        levelStarter.transform.position = new Vector3(1000f, 1000f, 1000f);
        StartCoroutine(StarterAnimation());
    }

    IEnumerator StarterAnimation()
    {
        yield return new WaitForSeconds(1f);
        
        levelStarter.transform.localPosition = new Vector3(0f, 0f, 9f);
        // ClampForever holds the clip's last frame instead of looping until the object is
        // destroyed.
        levelStarter.animation["LevelStarterClip"].wrapMode = WrapMode.ClampForever;
        levelStarter.animation.Play("LevelStarterClip");
        
        // Waiting for the clip's own length ends this wait just as the animation finishes.
        yield return new WaitForSeconds(levelStarter.animation["LevelStarterClip"].length);
        
        Destroy(levelStarter);

        StartSummoningMonsters();
    }
    
    void StartSummoningMonsters()
    {
        if(enemyHandler) {
            enemyHandler.levelStarted = true;
            enemyHandler.enabled = true;
        }
        else {
            enemyHandlerEndless.levelStarted = true;
            enemyHandlerEndless.enabled = true;
        }
    }

}
