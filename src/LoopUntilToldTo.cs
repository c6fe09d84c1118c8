using UnityEngine;

/* Used on the logo and character selection, to queue up sounds and logos. */
public class LoopUntilToldTo : MonoBehaviour {
	/// <summary>
	/// Hidden from the Inspector, so only code sets looping.
	/// </summary>
	[HideInInspector]
	public bool looping;
}
