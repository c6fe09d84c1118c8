/*
 * Drives a character's clips from its mover's state and reports each choice by code. Start maps
 * one-character codes to clip names and sets each clip's wrap, blending, layer and speed, limiting
 * most cast clips to the torso so the legs keep their base-layer loop. Each frame, Update
 * cross-fades to falling, running or idle and sends the matching code to any SyncAnimation
 * receiver on the object. PlayDeath switches to dying and disables the component so Update stops
 * overriding it.
 */
using UnityEngine;
using System.Collections.Generic;

public class NetworkCharacterAnimator : MonoBehaviour
{
	// Dictionary used to store animation names, so animation calls can be sent across the network using less data
	private Dictionary<char, string> animationNames;
	
	// A reference to the character's CharacterMover component, so animations can be rendered accordingly on the field 
	private CharacterMover charMover;
	
	/// <summary>
	/// Bone that the torso-limited cast clips mix on; it and the mover must be assigned before
	/// Start runs.
	/// </summary>
	private Transform torsoTransform;
	
	public CharacterMover CharMover {
		set { charMover = value; }
	}
	
	public Transform TorsoTransform {
		set { torsoTransform = value; }
	}

	protected virtual void Start() {
		animationNames = new Dictionary<char, string>();
		
		animationNames.Add('0', "idle");
		animationNames.Add('1', "running");
		animationNames.Add('2', "dying");
		animationNames.Add('3', "falling");
		animationNames.Add('4', "landing");
		animationNames.Add('5', "missileProjectile");
		animationNames.Add('6', "bladestorm");
		animationNames.Add('7', "groundBash");
		animationNames.Add('8', "missileConstant");
		animationNames.Add('9', "omniCast");
		animationNames.Add('a', "groundBash02");
		animationNames.Add('b', "meleeSlash");
		
		// Lower body animations
        animation[animationNames['0']].wrapMode = WrapMode.Loop; 
		animation[animationNames['0']].blendMode = AnimationBlendMode.Blend;
		
        animation[animationNames['1']].wrapMode = WrapMode.Loop;
		animation[animationNames['1']].blendMode = AnimationBlendMode.Blend;
		// Running plays at twice its authored speed.
		animation[animationNames['1']].speed = 2;
		
        animation[animationNames['2']].wrapMode = WrapMode.ClampForever;
		animation[animationNames['2']].blendMode = AnimationBlendMode.Blend;
		// Layer 10 is the highest set here, so dying outranks every other clip, and ClampForever
		// holds its last frame.
		animation[animationNames['2']].layer = 10;
		
        animation[animationNames['3']].wrapMode = WrapMode.Loop;
		animation[animationNames['3']].blendMode = AnimationBlendMode.Blend;
		
        animation[animationNames['4']].wrapMode = WrapMode.Once;
		animation[animationNames['4']].blendMode = AnimationBlendMode.Blend;
		
        animation[animationNames['5']].wrapMode = WrapMode.Once;
		animation[animationNames['5']].blendMode = AnimationBlendMode.Blend;
		// Layer 3 plays over the base-layer leg loops, and the torso mixing transform keeps this
		// clip to the upper body.
		animation[animationNames['5']].layer = 3;
		animation[animationNames['5']].AddMixingTransform(torsoTransform);

        // Bladestorm loops on layer 3 at 1.7 times speed with no mixing transform, so it drives
        // the whole body.
        animation[animationNames['6']].wrapMode = WrapMode.Loop;
		animation[animationNames['6']].blendMode = AnimationBlendMode.Blend;
		animation[animationNames['6']].layer = 3;
		animation[animationNames['6']].speed = 1.7f;
		
        animation[animationNames['7']].wrapMode = WrapMode.Once;
		animation[animationNames['7']].blendMode = AnimationBlendMode.Blend;
		animation[animationNames['7']].layer = 3;
		animation[animationNames['7']].AddMixingTransform(torsoTransform);
		
        animation[animationNames['8']].wrapMode = WrapMode.ClampForever;
		animation[animationNames['8']].blendMode = AnimationBlendMode.Blend;
		// The constant missile clip sits on layer 4, above the other casts, and holds its last
		// frame until it is stopped.
		animation[animationNames['8']].layer = 4;
		animation[animationNames['8']].AddMixingTransform(torsoTransform);
		
        animation[animationNames['9']].wrapMode = WrapMode.Once;
		animation[animationNames['9']].blendMode = AnimationBlendMode.Blend;
		animation[animationNames['9']].layer = 3;
		animation[animationNames['9']].AddMixingTransform(torsoTransform);
		
        animation[animationNames['a']].wrapMode = WrapMode.Once;
		animation[animationNames['a']].blendMode = AnimationBlendMode.Blend;
		animation[animationNames['a']].layer = 3;
		animation[animationNames['a']].AddMixingTransform(torsoTransform);
		
        animation[animationNames['b']].wrapMode = WrapMode.Once;
		animation[animationNames['b']].blendMode = AnimationBlendMode.Blend;
		animation[animationNames['b']].layer = 3;
		animation[animationNames['b']].AddMixingTransform(torsoTransform);
	}

	private void Update() {
		// Falling is checked first, so a character that is both falling and moving shows the
		// falling clip.
		if (charMover.Falling) {
			animation.CrossFade(animationNames['3'], 0.3f, PlayMode.StopSameLayer);
			// DontRequireReceiver keeps the message from raising an error when no component
			// handles SyncAnimation.
			SendMessage("SyncAnimation", '3', SendMessageOptions.DontRequireReceiver);
		}
		else if (charMover.Moving) {
			animation.CrossFade(animationNames['1'], 0.3f, PlayMode.StopSameLayer);
			SendMessage("SyncAnimation", '1', SendMessageOptions.DontRequireReceiver);
		}
		else {
			// Idle blends in faster (0.1 s) than falling or running (0.3 s).
			animation.CrossFade(animationNames['0'], 0.1f, PlayMode.StopSameLayer);
			SendMessage("SyncAnimation", '0', SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public void PlayDeath() {
		// A zero fade with StopAll cuts every layer straight to dying.
		animation.CrossFade(animationNames['2'], 0, PlayMode.StopAll);
		SendMessage("SyncAnimation", '2', SendMessageOptions.DontRequireReceiver);
		// Update stops here, so the dying code is the one that stays synced.
		enabled = false;
	}
}
