/*
 * Static coroutines that switch scenes. They do nothing while a load is running; otherwise they
 * save the game, show a loading prefab 2 units along z from the GUI camera, wait half a second and
 * load the target asynchronously. When a vote is due and not yet cast, the target is stored in
 * TimerGlobal and the vote page loads instead; otherwise the stored target is cleared. Callers
 * must run them with StartCoroutine.
 */
using UnityEngine;
using System.Collections;

public class SceneChanger : MonoBehaviour {
	
	string nextLevelToLoad;
	
	public static IEnumerator ChangeScene(string levelToLoad) {
		// loading is set true here and is not cleared in this class, so later calls are ignored
		// until other code resets it.
		if(!MobileGlobal.loading) {	
			if(TimerGlobal.timeToVote && !TimerGlobal.voted){
				TimerGlobal.nextLevelToLoad = levelToLoad;
				
				MobileGlobal.loading = true;
				SaveGame.Save();
				Instantiate(MobileGlobal.loadingPrefab, 
							MobileGlobal.guiCameraTransform.position + 
							new Vector3(0,0,2), 
							Quaternion.identity);
				yield return new WaitForSeconds(0.5f); 
				yield return Application.LoadLevelAsync("0.9 - Vote Page");
			}
			else{
				TimerGlobal.nextLevelToLoad = string.Empty;
				
				MobileGlobal.loading = true;
				SaveGame.Save();
				Instantiate(MobileGlobal.loadingPrefab, 
							MobileGlobal.guiCameraTransform.position + 
							new Vector3(0,0,2), 
							Quaternion.identity);
				yield return new WaitForSeconds(0.5f); 
				yield return Application.LoadLevelAsync(levelToLoad);
			}
		}
	}
	
	/// <summary>
	/// This overload follows the same flow keyed by build index, with -1 marking no pending target.
	/// </summary>
	public static IEnumerator ChangeScene(int levelToLoad) {
		if(!MobileGlobal.loading) {	
			if(TimerGlobal.timeToVote && !TimerGlobal.voted){
				TimerGlobal.nextLevelToLoadNumber = levelToLoad;
				
				MobileGlobal.loading = true;
				SaveGame.Save();
				Instantiate(MobileGlobal.loadingPrefab, 
							MobileGlobal.guiCameraTransform.position + 
							new Vector3(0,0,2), 
							Quaternion.identity);
				yield return new WaitForSeconds(0.5f); 
				yield return Application.LoadLevelAsync("0.9 - Vote Page");
			}
			else{
				TimerGlobal.nextLevelToLoadNumber = -1;
				
				MobileGlobal.loading = true;
				SaveGame.Save();
				Instantiate(MobileGlobal.loadingPrefab, 
							MobileGlobal.guiCameraTransform.position + 
							new Vector3(0,0,2), 
							Quaternion.identity);
				yield return new WaitForSeconds(0.5f); 
				yield return Application.LoadLevelAsync(levelToLoad);
			}
		}
	}
}
