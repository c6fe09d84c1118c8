using UnityEngine;

public class TutorialPauseResumeButton : MonoBehaviour {

	void OnMouseDown()
	{
		SoundManager.PlaySound( SoundManager.clipGenericClick, transform );

		// The object's name picks the action; a grandparent without a matching receiver makes the
		// tap silent.
		if(this.name.Contains("Resume") == true)
			this.transform.parent.parent.SendMessage("PauseGame", SendMessageOptions.DontRequireReceiver);
		
		else if(this.name.Contains("Retry") == true)
		{				
			// Resets the skill and potions to their starting values before the retry.
			PlayerStats.skillBasicName = "Slash";
			MobileStats.potions = 5;
			
			this.transform.parent.parent.SendMessage("Retry", SendMessageOptions.DontRequireReceiver);
		}
		
		else if(this.name.Contains("Menu") == true)
		{
			// The click played above is all the Menu button does in the tutorial.
		}
	}
}
