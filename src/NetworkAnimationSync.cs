/*
 * Plays on a remote copy the clip its owner reports. The owner writes its one-character code to
 * the stream, the reader stores it, and Update cross-fades to the mapped clip.
 */
using UnityEngine;
using System.Collections.Generic;

public class NetworkAnimationSync : MonoBehaviour
{
	// Dictionary used to store animation names, so animation calls can be sent across the network using less data
	private Dictionary<char, string> animationNames;
	
	public char currentAnimation;
	
	public char lastAnimation;
	
	private void Awake() {
		animationNames = new Dictionary<char, string>();
		animationNames.Add('0', "idle");
		animationNames.Add('1', "running");
		animationNames.Add('2', "dying");
		animationNames.Add('3', "falling");
		animationNames.Add('4', "landing");
	}
	
	public void SyncAnimation(char animNumber) {
		currentAnimation = animNumber;
	}
	
	private void Update() {
		// Comparing with the last code plays the clip only when the code changes; a code missing
		// from the map throws.
		if (lastAnimation != currentAnimation) {
			lastAnimation = currentAnimation;
			animation.CrossFade(animationNames[currentAnimation]);
		}
	}

	private void OnSerializeNetworkView(BitStream stream, NetworkMessageInfo info) {
		if (stream.isWriting) {
			char syncedAnimation = currentAnimation;
			stream.Serialize(ref syncedAnimation);
		}
		else {
			char syncedAnimation = '0';
			stream.Serialize(ref syncedAnimation);
			currentAnimation = syncedAnimation;
		}
	}
}
