/*
 * One click handler serves both vote-prompt buttons and picks its action by the GameObject's name.
 * Voting marks the vote as done, saves the game and opens a web page. Cancelling hides the prompt,
 * schedules it again in three minutes and loads the pending level or the tier's menu.
 */
using UnityEngine;

public class TimerVoteButton : MonoBehaviour 
{
    void OnMouseDown()
    {
        // Click vote.
        if(name.Contains("Vote"))
        {
            TimerGlobal.voted = true;
            TimerGlobal.timeToVote = false;
            SaveGame.Save();            
            Application.OpenURL("http://apps.facebook.com/my-polls/j9ffsd");
        }
        
        // Click cancel.
        if(name.Contains("Cancel"))
        {
            TimerGlobal.timerHandler.CallCountdown(3*60f);
            TimerGlobal.timeToVote = false;
            // At tier 0 with nothing pending, the fallback loads "0.3 - Menu1".
            if(TimerGlobal.nextLevelToLoad != string.Empty)
                StartCoroutine(SceneChanger.ChangeScene(TimerGlobal.nextLevelToLoad));
            else if(TimerGlobal.nextLevelToLoadNumber != -1)
                StartCoroutine(SceneChanger.ChangeScene(TimerGlobal.nextLevelToLoadNumber));
            else StartCoroutine(SceneChanger.ChangeScene("0.3 - Menu" + (MobileStats.currentTier + 1).ToString()));
        }
    }
}
