/*
 * Checks the player's speeds and air behaviour, the damage rule, and how GameInput and
 * MobileControls combine held keys and touches. Tests either drive frames through run or set
 * Input.keys, Input.mouseHeld and Input.mousePosition directly, then read the result at once.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the levels rest on: the player's moves, damage, and the sums of the pad and buttons.
/// </summary>
public class RulesTest : GameTest
{
	/// <summary>
	/// Goes through MPlayer.getPlayer on each access, so it follows the player of the scene loaded
	/// last.
	/// </summary>
	static Transform player { get { return MPlayer.getPlayer().transform; } }

	static bool playing(string clip) { return player.animation.IsPlaying(clip); }

	// How far the player goes in 5 frames holding key, or with no key when key is null.
	static float distance(string key)
	{
		float start = player.position.x;
		// The key is held for the same 5 frames that the no-key case waits, so the distances
		// compare directly.
		run(key == null ? "wait 5" : "key " + key + " 5");
		return player.position.x - start;
	}

	[Fact]
	public void onTheGroundEachMoveHasItsSpeedAndALandingHoldsThePlayer()
	{
		load(GameScenes.LEVEL0);
		run("wait 95");
		// Per frame, running goes 0.108, S 0.09, A and D 0.0675 each, and Q 0.009, while E stops
		// the player.
		Assert.Equal(0.54f, distance(null), 2);
		Assert.Equal(0.45f, distance("S"), 2);
		Assert.Equal(0.3375f, distance("A"), 2);
		Assert.Equal(0.3375f, distance("D"), 2);
		Assert.Equal(0.045f, distance("Q"), 2);
		Assert.Equal(0, distance("E"), 2);

		run("key W 1");
		// Once the landing animation plays, the player stays in place for 5 frames to three
		// decimals.
		while (!playing("LAND_ANIMATION"))
		{
			run("wait 1");
		}
		Assert.Equal(0, distance(null), 3);
	}

	[Fact]
	public void inTheAirTheJumpKeepsItsCourseWhateverIsHeld()
	{
		load(GameScenes.LEVEL0);
		run("wait 95", "key W 1", "wait 2");
		// In the air, 5 frames cover 0.32 whatever is held, but the animation and shield still
		// follow the key.
		Assert.Equal(0.32f, distance("Q"), 2);
		Assert.True(playing("JUMP_SHOOT_ANIMATION"));
		Assert.Equal(0.32f, distance("E"), 2);
		Assert.True(MPlayer.getPlayerScript().isShield());
		Assert.Equal(0.32f, distance("A"), 2);
		Assert.True(playing("AIR_LEFT_ANIMATION"));
	}

	[Fact]
	public void aPlayerLongInTheAirIsPutBackAtTheStartHeight()
	{
		load(GameScenes.LEVEL0);
		run("wait 95");
		// Raised to y = 30, the player is set back to y = 0.01 within 63 frames.
		player.position = new Vector3(player.position.x, 30, 0);
		run("wait 63");
		Assert.Equal(0.01f, player.position.y, 3);
	}

	[Fact]
	public void lifeDropsOnlyWhilePositiveAndDeathIsAtZero()
	{
		Damageable target = new GameObject("target").AddComponent<Damageable>();
		target.life = 5;
		// isDead(3) takes 3 only while life is positive: 5 gives 2 (alive), 2 gives -1 (dead), and
		// -1 stays -1.
		Assert.False(target.isDead(3));
		Assert.True(target.isDead(3));
		Assert.Equal(-1, target.life);
		Assert.True(target.isDead(3));
		Assert.Equal(-1, target.life);
	}

	[Fact]
	public void gameInputAddsTheStickAndTheButtonsAndTheKeysWin()
	{
		load(GameScenes.LEVEL2);
		// Each case gives the expected code first, then the keys to hold. A with D reads as RIGHT,
		// and S with Keypad7 as DOWN_BUTTON_1.
		int[][] cases =
		{
			new[] { GameInput.UP, (int)KeyCode.W },
			new[] { GameInput.UP_RIGHT, (int)KeyCode.W, (int)KeyCode.D },
			new[] { GameInput.RIGHT, (int)KeyCode.A, (int)KeyCode.D },
			new[] { GameInput.DOWN_BUTTON_1, (int)KeyCode.S, (int)KeyCode.Keypad7 },
			new[] { GameInput.BUTTON_4_PRESSED, (int)KeyCode.Keypad9 },
		};
		foreach (int[] c in cases)
		{
			// Cleared per case so keys from the last case do not add in.
			Input.keys.Clear();
			for (int i = 1; i < c.Length; i++)
			{
				Input.keys.Add((KeyCode)c[i]);
			}
			Assert.Equal(c[0], GameInput.getInput());
		}
		Input.keys.Clear();
		Input.mouseHeld = true;
		// mousePosition counts y from the bottom of a 720-high screen, so 720 - 570 is the hold
		// point 178, 570 of the other tests. GameInput reads that point as OUT_OF_RANGE.
		Input.mousePosition = new Vector3(178, 720 - 570, 0);
		Assert.Equal(GameInput.OUT_OF_RANGE, GameInput.getInput());
		Input.mousePosition = new Vector3(1046, 720 - 647, 0);
		Assert.Equal(GameInput.BUTTON_3_PRESSED, GameInput.getInput());
		Input.mouseHeld = false;
	}

	[Fact]
	public void theControlsPreferUpThenDownThenTheSidesThenTheButtons()
	{
		load(GameScenes.LEVEL0);
		MobileControls controls = MPlayer.getPlayer().GetComponent<MobileControls>();
		// With Q, D and S held, down wins; without S, right wins; with only Q, the first button is
		// read.
		Input.keys.UnionWith(new[] { KeyCode.Q, KeyCode.D, KeyCode.S });
		Assert.Equal(MobileControls.DOWN, controls.getMove());
		Input.keys.Remove(KeyCode.S);
		Assert.Equal(MobileControls.RIGHT, controls.getMove());
		Input.keys.Remove(KeyCode.D);
		Assert.Equal(MobileControls.BUTTON_1_PRESSED, controls.getMove());
	}
}
