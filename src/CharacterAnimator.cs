/*
 * Drives the character's legacy Animation component from the state reported by CharacterMover.
 * Start builds a lookup from single-character codes to clip names, caches each AnimationState, and
 * sets its wrap mode, speed, layer and, for most skill clips, a torso mixing transform. Start
 * reads torsoTransform, so the CharMover and TorsoTransform setters must run before Start;
 * CharacterHandler sets both in Awake right after adding the component. Update then cross-fades
 * between falling, running and idle every frame. PlayDeath overrides all of this with the dying
 * clip.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterAnimator : MonoBehaviour 
{
	/// <summary>
	/// Maps the codes '0' to '9', 'a' and 'b' to the twelve clip names, in the order the clips are
	/// declared; it is filled in Start.
	/// </summary>
	private Dictionary<char, string> animationNames;
	private CharacterMover charMover;
	
	private Transform torsoTransform;
	
	protected AnimationState animIdle;
	protected AnimationState animRunning;
	protected AnimationState animDying;
	protected AnimationState animFalling;
	protected AnimationState animLanding;
	protected AnimationState animMissileProjectile;
	protected AnimationState animBladestorm;
	protected AnimationState animGroundBash;
	protected AnimationState animMissileConstant;
	protected AnimationState animOmniCast;
	protected AnimationState animGroundBash02;
	protected AnimationState animMeleeSlash;
	protected Animation myAnimation;
	
	protected string animNameIdle = "idle";
	protected string animNameRunning = "running";
	protected string animNameDying = "dying";
	protected string animNameFalling = "falling";
	protected string animNameLanding = "landing";
	protected string animNameMissileProjectile = "missileProjectile";
	protected string animNameBladestorm = "bladestorm";
	protected string animNameGroundBash = "groundBash";
	protected string animNameMissileConstant = "missileConstant";
	protected string animNameOmniCast = "omniCast";
	protected string animNameGroundBash02 = "groundBash02";
	protected string animNameMeleeSlash = "meleeSlash";
	
	/// <summary>
	/// Write-only; Update dereferences charMover every frame, so it must be assigned before the
	/// first Update.
	/// </summary>
	public CharacterMover CharMover
	{
		set { charMover = value; }
	}
	/// <summary>
	/// Write-only; must be set before Start, which passes it to AddMixingTransform for the
	/// torso-limited skill clips.
	/// </summary>
	public Transform TorsoTransform
	{
		set { torsoTransform = value; }
	}
	
	// Use this for initialization
	protected virtual void Start () 
	{
		// Cached once; every later AnimationState lookup and CrossFade goes through this
		// reference.
		myAnimation = animation;
		
		animationNames = new Dictionary<char, string>();
		animationNames.Add('0', animNameIdle);
		animationNames.Add('1', animNameRunning);
		animationNames.Add('2', animNameDying);
		animationNames.Add('3', animNameFalling);
		animationNames.Add('4', animNameLanding);
		animationNames.Add('5', animNameMissileProjectile);
		animationNames.Add('6', animNameBladestorm);
		animationNames.Add('7', animNameGroundBash);
		animationNames.Add('8', animNameMissileConstant);
		animationNames.Add('9', animNameOmniCast);
		animationNames.Add('a', animNameGroundBash02);
		animationNames.Add('b', animNameMeleeSlash);
		
		// Each clip name must exist on the Animation component, otherwise the indexer yields no
		// state and the property writes below fail.
		animIdle = myAnimation[animNameIdle];
		animRunning = myAnimation[animNameRunning];
		animDying = myAnimation[animNameDying];
		animFalling = myAnimation[animNameFalling];
		animLanding = myAnimation[animNameLanding];
		animMissileProjectile = myAnimation[animNameMissileProjectile];
		animBladestorm = myAnimation[animNameBladestorm];
		animGroundBash = myAnimation[animNameGroundBash];
		animMissileConstant = myAnimation[animNameMissileConstant];
		animOmniCast = myAnimation[animNameOmniCast];
		animGroundBash02 = myAnimation[animNameGroundBash02];
		animMeleeSlash = myAnimation[animNameMeleeSlash];
		
		//setting blend modes
		
		animIdle.wrapMode = WrapMode.Loop;
		animIdle.blendMode = AnimationBlendMode.Blend;
		
		animRunning.wrapMode = WrapMode.Loop;
		animRunning.blendMode = AnimationBlendMode.Blend;
		// Running plays at double speed, so the run cycle matches the faster movement.
		animRunning.speed = 2f;
		
		animDying.wrapMode = WrapMode.ClampForever;
		animDying.blendMode = AnimationBlendMode.Blend;
		animDying.layer = 10; // set an higher layer to make sure it is not being blended in .CrossFade
		
		animFalling.wrapMode = WrapMode.Loop;
		animFalling.blendMode = AnimationBlendMode.Blend;
		
		animLanding.wrapMode = WrapMode.Once;
		animLanding.blendMode = AnimationBlendMode.Blend;
		
		animMissileProjectile.wrapMode = WrapMode.Once;
		animMissileProjectile.blendMode = AnimationBlendMode.Blend;
		// Layer 3 sits above the locomotion clips on layer 0, and the torso mixing transform
		// limits the clip to that bone and its children, so the legs keep running or idling
		// underneath.
		animMissileProjectile.layer = 3;
		animMissileProjectile.AddMixingTransform( torsoTransform );

		// Bladestorm gets no mixing transform, so on layer 3 it drives the whole body, and it
		// loops until something else fades it out.
		animBladestorm.wrapMode = WrapMode.Loop;
		animBladestorm.blendMode = AnimationBlendMode.Blend;
		animBladestorm.layer = 3;   
		animBladestorm.speed = 1.7f;  
		
		animGroundBash.wrapMode = WrapMode.Once;
		animGroundBash.blendMode = AnimationBlendMode.Blend;
		animGroundBash.layer = 3;
		animGroundBash.AddMixingTransform( torsoTransform );
		
		// ClampForever holds the last frame. Layer 4 puts this clip above the one-shot skill clips
		// on layer 3.
		animMissileConstant.wrapMode = WrapMode.ClampForever;
		animMissileConstant.blendMode = AnimationBlendMode.Blend;
		animMissileConstant.layer = 4;
		animMissileConstant.AddMixingTransform( torsoTransform );
		
		animOmniCast.wrapMode = WrapMode.Once;
		animOmniCast.blendMode = AnimationBlendMode.Blend;
		animOmniCast.layer= 3;
		animOmniCast.AddMixingTransform( torsoTransform );
		
		animGroundBash02.wrapMode = WrapMode.Once;
		animGroundBash02.blendMode = AnimationBlendMode.Blend;
		animGroundBash02.layer = 3;
		animGroundBash02.AddMixingTransform( torsoTransform );
		
		animMeleeSlash.wrapMode = WrapMode.Once;
		animMeleeSlash.blendMode = AnimationBlendMode.Blend;
		animMeleeSlash.layer = 3;
		animMeleeSlash.AddMixingTransform( torsoTransform );
	}
	
	/// <summary>
	/// Runs every frame. Falling wins over moving, so an airborne character shows the falling loop
	/// even while input is held. Idle fades in over 0.1 s, faster than the 0.3 s used for running
	/// and falling.
	/// </summary>
	void Update () 
	{
		if( charMover.Falling )
			myAnimation.CrossFade( animNameFalling, 0.3f );
		else
		{
			if( charMover.Moving )
			{
				myAnimation.CrossFade( animNameRunning, 0.3f );
			}
			else
			{
				myAnimation.CrossFade( animNameIdle, 0.1f );
			}
		}
	}
	
	public void PlayDeath()
	{
		// A zero fade with PlayMode.StopAll stops every other clip at once, so the death pose is
		// not blended with locomotion or skills.
		myAnimation.CrossFade( animNameDying, 0f, PlayMode.StopAll );
	}
}
