// Plain stand-in for TimedTrailRenderer, an outside trail-renderer script that is not here: it
// keeps only the switch the game sets and draws nothing.
using UnityEngine;

public class TimedTrailRenderer : MonoBehaviour {
	public bool emit = true;
}
