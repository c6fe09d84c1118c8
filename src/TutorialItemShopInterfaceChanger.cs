/*
 * Keeps one of two interface roots by platform: iPhone and Android keep regularInterface and
 * destroy PCInterface, and every other platform does the reverse.
 */
using UnityEngine;

public class TutorialItemShopInterfaceChanger : MonoBehaviour
{
	public GameObject regularInterface;
	public GameObject PCInterface;
 
	void Awake()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer ||
			Application.platform == RuntimePlatform.Android)
		{
			regularInterface.SetActiveRecursively(true);
			Destroy(PCInterface);
		}
		else
		{
			PCInterface.SetActiveRecursively(true);
			Destroy(regularInterface);
		}
	}
}
