/*
 * Wraps the legacy Animation component for the player. Each PlayerAnimation pairs an inspector-set
 * clip with a playback speed, Start registers all sixteen under each clip's own name, and the
 * animate overloads play a registered clip by that name or log when it is missing. The is-queries
 * report whether particular clips are playing; MPlayer uses isLanding and isJumping to hold off
 * input while those clips run.
 */
using UnityEngine;

[System.Serializable]
public class PlayerAnimation
{
	public AnimationClip animationClip;
	/// <summary>
	/// Speed used unless the inspector changes it.
	/// </summary>
	public float animationSpeed= 1.2f;
}
public class PlayerAnimator : MonoBehaviour 
{

	////--------FIELDS----------////
	public PlayerAnimation START_ANIMATION;
	public PlayerAnimation RUN_ANIMATION;
	public PlayerAnimation DOWN_ANIMATION;
	public PlayerAnimation LEFT_ANIMATION;
	public PlayerAnimation RIGHT_ANIMATION;
	public PlayerAnimation JUMP_ANIMATION;
	public PlayerAnimation AIR_ANIMATION;
	public PlayerAnimation AIR_LEFT_ANIMATION;
	public PlayerAnimation AIR_RIGHT_ANIMATION;
	public PlayerAnimation LAND_ANIMATION;
	public PlayerAnimation SHOOT_ANIMATION;
	public PlayerAnimation JUMP_SHOOT_ANIMATION;
	public PlayerAnimation DOWN_SHOOT_ANIMATION;
	public PlayerAnimation BLOCK_ANIMATION;
	public PlayerAnimation VICTORY_ANIMATION;
	public PlayerAnimation BEING_SHOOT_ANIMATION;

	////-----------PSEUDOMETHODS-------------////
	/// <summary>
	/// Inicializa
	/// </summary>
	void Start () 
	{
		addAnimation( RUN_ANIMATION, "RUN");
		addAnimation( START_ANIMATION, "START");
		addAnimation( JUMP_ANIMATION, "JUMP");
		addAnimation( AIR_ANIMATION, "ON_AIR");
		addAnimation( AIR_LEFT_ANIMATION, "ON_AIR_LEFT");
		addAnimation( AIR_RIGHT_ANIMATION, "ON_AIR_RIGHT");
		addAnimation( LAND_ANIMATION, "LAND");
		addAnimation( SHOOT_ANIMATION, "SHOOT");
		addAnimation( JUMP_SHOOT_ANIMATION, "JUMP_SHOOT");
		addAnimation( VICTORY_ANIMATION, "VICTORY");
		addAnimation( BLOCK_ANIMATION, "BLOCK");
		addAnimation( LEFT_ANIMATION, "LEFT");
		addAnimation( RIGHT_ANIMATION, "RIGHT");
		addAnimation( DOWN_ANIMATION, "DOWN");
		addAnimation( DOWN_SHOOT_ANIMATION, "DOWN_SHOOT");
		addAnimation( BEING_SHOOT_ANIMATION, "BEING_SHOOT");
	}
	
	/// <summary>
	/// testname appears only in the error text; the clip is registered under animationClip.name,
	/// and every later lookup uses that name.
	/// </summary>
	void addAnimation( PlayerAnimation animation, string testname)
	{
		if (animation == null || animation.animationClip == null)
		{
			// A missing clip is only logged and skipped, so animate later logs it as not found
			// rather than throwing.
			Debug.LogError( testname+" ANIMATION REQUIRED FOR "+gameObject.name);
		}
		else
		{
			gameObject.animation.AddClip( animation.animationClip, animation.animationClip.name);
			// The speed is set on that clip's AnimationState, so it applies each time the clip
			// plays.
			gameObject.animation[animation.animationClip.name].speed= animation.animationSpeed;
		}
	}

	////-------PUBLIC FUNCTIONS------------////
	
	/// <summary>
	/// Función de animaciones con PlayerAnimation
	/// </summary>
	/// <param name="nextAnimation">Next animation.</param>
	public void animate( PlayerAnimation nextAnimation)
	{
		// A missing clip or an unregistered name is logged, and no animation is changed.
		if (nextAnimation.animationClip == null || animation[nextAnimation.animationClip.name]== null)
			Debug.Log("animation "+(nextAnimation.animationClip == null ? "null" : nextAnimation.animationClip.name) +" not found in "+gameObject.name);
		else
			gameObject.animation.Play( nextAnimation.animationClip.name);
	}

	/// <summary>
	/// Función de animaciones con PlayerAnimation.nombre
	/// </summary>
	/// <param name="animationName">Animation name.</param>
	public void animate( string animationName)
	{
		if (animation[animationName]== null)
			Debug.Log("animation "+animationName +" not found in "+gameObject.name);
		else
			gameObject.animation.Play( animationName);
	}
	



	public bool isBlocking()
	{
		bool c= true;
		bool block= animation.IsPlaying(BLOCK_ANIMATION.animationClip.name);
		// Comparing with true returns block itself.
		return block== c;
	}

	/// <summary>
	/// True when the duck or duck-shoot clip plays; air is always false.
	/// </summary>
	public bool isDown()
	{
		bool downS= animation.IsPlaying(DOWN_SHOOT_ANIMATION.animationClip.name);
		bool air= false;
		bool run= animation.IsPlaying(DOWN_ANIMATION.animationClip.name);
		return downS || air || run;
	}

	public bool isLeft()
	{
		bool c= true;
		
		bool left= animation.IsPlaying(LEFT_ANIMATION.animationClip.name);
		bool air= animation.IsPlaying(AIR_LEFT_ANIMATION.animationClip.name);
		
		// == binds tighter than ||, so this is left || (air == true), which is left || air.
		return left || air== c;
	}
	public bool isRight()
	{
		bool c= true;
		
		bool right= animation.IsPlaying(RIGHT_ANIMATION.animationClip.name);
		bool air= animation.IsPlaying(AIR_RIGHT_ANIMATION.animationClip.name);
		
		return right || air== c;
	}
	public bool isShooting()
	{
		bool c= true;
		
		bool run= animation.IsPlaying(SHOOT_ANIMATION.animationClip.name);
		return run== c;
	}
	/// <summary>
	/// As in isLeft, this evaluates to run || jump: the air clip or the jump-shoot clip playing.
	/// </summary>
	public bool isAOnAir()
	{
		bool c= true;
		
		bool run= animation.IsPlaying(AIR_ANIMATION.animationClip.name);
		bool jump= animation.IsPlaying(JUMP_SHOOT_ANIMATION.animationClip.name);
		return run || jump== c;
	}

	public bool isJumping()
	{
		bool c= true;
		
		bool jump= animation.IsPlaying(JUMP_ANIMATION.animationClip.name);
		return jump== c;
	}
	/// <summary>
	/// Checked by moveOnGround before it handles any ground input.
	/// </summary>
	public bool isLanding()
	{
		bool c= true;
		
		bool land= animation.IsPlaying(LAND_ANIMATION.animationClip.name);
		return land== c;
	}

	/// <summary>
	/// Stops every clip and starts the given one at time 0, so it restarts even if it was already
	/// playing; isHitted always returns false, so the condition always holds.
	/// </summary>
	public void attack( PlayerAnimation animation)
	{
		bool a= true;
		bool b= !isHitted();
		
		if( a && b)
		{
			gameObject.animation.Stop();
			gameObject.animation.Play( animation.animationClip.name);
			gameObject.animation[animation.animationClip.name].time= 0;
		}
	}

	public void standUp()
	{
	}

	public bool isHitted()
	{
		bool hitted= false;
		// Always false.
		return hitted== true;
	}

	/// <summary>
	/// Crossfades to the run clip and, since isHitted is always false, always returns true.
	/// </summary>
	public bool run()
	{
		bool c= true;
		bool hitted= !isHitted();
		if(  c && hitted)
		{
			animation.CrossFade( RUN_ANIMATION.animationClip.name);
			return true;
		}
		else
			return false;
	} 


	private void playAudioImmmediate(AudioClip sound)
	{
		if( sound== null)
			Debug.Log("Sound is null");
		audio.clip= sound;
		audio.Play();
	}

}
