using UnityEngine;

/// <summary>
/// Sits on the level's "RequiredScripts" object and ends the level, won or lost, when the last
/// wave or the boss dies or the player falls.
/// </summary>
public class LevelHandler : MonoBehaviour
{
	/* The level's key in MobileStats.levelFinished; 0 on the tutorial, which has no medal. */
	public int levelNumber;
	
	/// <summary>
	/// Acts once per level. levelLost must be set before the call for a lost level.
	/// </summary>
	public void FinishLevel()
	{
		if(MobileGlobal.levelFinished)
			return;
		MobileGlobal.levelFinished = true;
		
		InterfaceController intController = GameObject.Find("GUICamera").GetComponent<InterfaceController>();
		intController.StartCoroutine(intController.InterfaceMoveOut());
		
		// The medal is unlocked first, as its diamonds go into moneyToReceive.
		if(!MobileGlobal.levelLost)
		{
			if(levelNumber > 0 && !MobileStats.levelFinished[levelNumber].unlocked)
			{
				StartCoroutine(MobileStats.achievementHandler.UnlockAchievement(MobileStats.levelFinished[levelNumber].text, MobileStats.levelFinished[levelNumber].icon, MobileStats.levelFinished[levelNumber].points));
				MobileStats.levelFinished[levelNumber].unlocked = true;
			}
			MobileStats.firstTimePlaying = false;
		}
		
		float oldLevel = PlayerStats.playerLevel;
		PlayerStats.gold += MobileStats.goldToReceive;
		PlayerStats.diamond += MobileStats.moneyToReceive;
		PlayerStats.playerExperience += MobileStats.experienceToReceive;
		
		// playerLevelList[n - 1] is the experience that takes level n to n + 1; what is left over
		// counts toward the next level. The last level is playerLevelList.Length + 1.
		while(PlayerStats.playerLevel <= PlayerStats.playerLevelList.Length && PlayerStats.playerExperience >= PlayerStats.playerLevelList[(int)PlayerStats.playerLevel - 1])
		{
			PlayerStats.playerExperience -= PlayerStats.playerLevelList[(int)PlayerStats.playerLevel - 1];
			PlayerStats.playerLevel++;
		}
		
		SaveGame.Save();
		
		intController.levelFinisher.ShowStatus(oldLevel);
	}
}
