/*
 * Tracks a slow effect by adding each new duration to what remains and counting the total down in
 * a coroutine, one frame at a time. AddSlow restarts the coroutine by name, so only one countdown
 * runs at a time.
 */
using UnityEngine;
using System.Collections;

public class CharacterConditionHandler : MonoBehaviour 
{
	// 000 - Condition handler
	private bool hasSlow = false;
	private float slowIntensity;
	private float slowDuration;
	
	public void AddSlow( float intensity, float duration )
	{
		if( !hasSlow )
			hasSlow = true;
		
		// Durations stack: 2 s remaining plus a new 3 s slow gives 5 s.
		slowDuration += duration;
		StopCoroutine( "FinishSlow" );
		StartCoroutine( "FinishSlow" );
	}
	
	/// <summary>
	/// Subtracts the frame time after each frame ends and stops once the remaining duration reaches
	/// zero or less.
	/// </summary>
	IEnumerator FinishSlow()
	{
		while( slowDuration > 0)
		{
			slowDuration -= Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
	}
}
