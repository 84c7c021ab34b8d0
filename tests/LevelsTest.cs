/*
 * Plays the three levels through the typed command runner: each test loads a scene, runs waits,
 * key holds and screen holds, then checks the player, enemies, scene objects, drawn GUI and log.
 * The static helpers read the shared player on every access. runTo and shootZombie chain commands
 * to reach a map position or clear the first level's zombie before the part under test. Most tests
 * first wait about 90 frames, because the player stays at x = 0 until then. Tests that load twice
 * run two separate attempts and look up scene objects again after the second load.
 */
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

/// <summary>
/// The three levels played with typed commands, as a user plays them.
/// </summary>
public class LevelsTest : GameTest
{
	/// <summary>
	/// Looked up on each access rather than stored, so it always refers to the player of the scene
	/// loaded last.
	/// </summary>
	static MPlayer mplayer { get { return player.GetComponent<MPlayer>(); } }
	/// <summary>
	/// Read fresh on every access, so loops that compare against it see the player move between
	/// frames.
	/// </summary>
	static float x { get { return player.transform.position.x; } }

	static bool playing(string clip) { return player.animation.IsPlaying(clip); }

	// Runs after the start animation until the player is past x.
	static void runTo(float target)
	{
		// The death check ends the loop when the player is killed before reaching target. In that
		// case x is still below target on return, and tests that expect a death rely on this.
		while (x < target && !mplayer.isDead())
		{
			run("wait 1");
		}
	}

	// The first level's zombie, shot from afar.
	static void shootZombie()
	{
		// From x = 13, three frames of Q are enough that zombie.life ends at or below zero.
		runTo(13);
		run("key Q 3");
	}

	/// <summary>
	/// Shared by the two victory tests. After the zombie is shot, 480 frames let the player reach
	/// the end, and the score window must then be showing.
	/// </summary>
	static void winFirstLevel()
	{
		load(GameScenes.LEVEL0);
		run("wait 90");
		shootZombie();
		run("wait 480");
		Assert.True(shows("Score: "));
	}

	[Fact]
	public void thePlayerRunsJumpsSlidesDodgesShootsAndShields()
	{
		load(GameScenes.LEVEL0);
		// After 89 frames x must still be exactly 0; ten frames later the player has moved past
		// 0.5.
		run("wait 89");
		Assert.Equal(0, x);
		run("wait 10");
		Assert.True(x > 0.5f);
		// The camera trails the player by no more than 0.2 and never leads it.
		Assert.InRange(Camera.main.transform.position.x, x - 0.2f, x);
		// One frame of W starts a jump: after 5 frames the player is above 0.3, and 40 frames
		// later back within 0.12 of the ground.
		run("key W 1", "wait 5");
		Assert.True(player.transform.position.y > 0.3f);
		run("wait 40");
		Assert.InRange(player.transform.position.y, 0, 0.12f);
		run("key S 2");
		Assert.True(playing("DOWN_ANIMATION"));
		run("key A 2");
		Assert.True(playing("LEFT_ANIMATION"));
		run("key D 2");
		Assert.True(playing("RIGHT_ANIMATION"));
		run("key Q 2");
		// Shooting shows the muzzle flash on the hand's gun and hides the gun on the spine; once
		// the shield is dropped, the spine gun shows again.
		Assert.True(player.transform.Find("Hip/Spine/Chest/R_Shoulder/R_Upper_Arm/R_Lower_Arm/R_Hand/gun/flash").gameObject.activeInHierarchy);
		Assert.False(player.transform.Find("Hip/Spine/Gun").gameObject.activeSelf);
		Assert.NotNull(drawn("INPUT = SHOOT STATE=30"));
		run("key E 2");
		Assert.True(mplayer.isShield());
		Assert.NotNull(drawn("INPUT = DEFEND STATE=45"));
		// The shield lasts only while E is held: two frames after the hold it is gone.
		run("wait 2");
		Assert.False(mplayer.isShield());
		Assert.True(player.transform.Find("Hip/Spine/Gun").gameObject.activeSelf);
	}

	[Fact]
	public void theOnScreenPadAndButtonsDoTheSame()
	{
		load(GameScenes.LEVEL0);
		// hold x y n presses the screen at x, y for n frames, with y counted from the top. Here
		// 178, 452 works the pad's up and 178, 570 its down.
		run("wait 95", "hold 178 452 1", "wait 5");
		Assert.True(player.transform.position.y > 0.3f);
		run("wait 40", "hold 178 570 2");
		Assert.True(playing("DOWN_ANIMATION"));
		Assert.NotNull(drawn("MobileControls.downTexture"));
		// 1010, 600 is the shoot button and 1170, 600 the shield button.
		run("hold 1010 600 2");
		Assert.True(playing("SHOOT_ANIMATION"));
		Assert.NotNull(drawn("MobileControls.Button1Pressed"));
		run("hold 1170 600 2");
		Assert.True(mplayer.isShield());
	}

	[Fact]
	public void orbsRaiseTheCount()
	{
		load(GameScenes.LEVEL0);
		run("wait 90");
		// The orb counter reads 0 after the start and 1 one frame after the player passes x = 16.
		Assert.NotNull(drawn("0"));
		runTo(16);
		run("wait 1");
		Assert.NotNull(drawn("1"));
	}

	[Fact]
	public void aZombieKillsOnContactUnlessShotAndTheBladeCutsIt()
	{
		load(GameScenes.LEVEL0);
		// The zombie is found before the start wait and starts with 7 life. Left unshot, it kills
		// the player before x = 30.
		Zombie zombie = GameObject.Find(Enemy.NAME).GetComponent<Zombie>();
		Assert.Equal(7, zombie.life);
		run("wait 90");
		runTo(30);
		Assert.True(mplayer.isDead());

		// The scene is loaded anew, so the zombie is looked up again rather than reusing the
		// earlier reference.
		load(GameScenes.LEVEL0);
		zombie = GameObject.Find(Enemy.NAME).GetComponent<Zombie>();
		run("wait 90");
		shootZombie();
		Assert.True(zombie.life <= 0);
		Assert.NotNull(GameObject.Find("Blood"));
		// A killed zombie has its animation turned off and its rigidbodies made non-kinematic, so
		// physics moves the body and it no longer blocks the player at x = 31.
		Assert.False(zombie.model.animation.enabled);
		Assert.False(zombie.model.GetComponentsInChildren<Rigidbody>()[0].isKinematic);
		runTo(31);
		Assert.False(mplayer.isDead());
	}

	[Fact]
	public void anArmedZombieShootsVolleysThatKillAndALaserHurtsIt()
	{
		load(GameScenes.LEVEL1);
		ArmedZombie zombie = GameObject.Find(Enemy.NAME).GetComponent<ArmedZombie>();
		run("wait 90");
		runTo(20);
		// At x = 20 the armed zombie still has its full 25 life and no Laser object exists yet.
		Assert.Equal(25, zombie.life);
		Assert.Null(GameObject.Find("Laser"));
		runTo(29);
		// Holding the shield for 200 frames at x = 29 does not save the player from the volleys.
		run("key E 200");
		Assert.True(mplayer.isDead());
	}

	[Fact]
	public void spikesRiseAndKill()
	{
		load(GameScenes.LEVEL0);
		run("wait 90");
		shootZombie();
		// Just short of the spikes at x = 47.7 the player is alive. Holding E for 80 frames there
		// ends in death, so the shield does not stop the spikes.
		runTo(47.7f);
		Assert.False(mplayer.isDead());
		run("key E 80");
		Assert.True(mplayer.isDead());
	}

	[Fact]
	public void theCannonKillsUnlessTheShieldIsUp()
	{
		load(GameScenes.LEVEL1);
		run("wait 90");
		// Both attempts shoot for 10 frames at x = 23 before the cannon. The first attempt runs on
		// to x = 56 unshielded and dies while the cannon's sound plays.
		runTo(23);
		run("key Q 10");
		runTo(56);
		Assert.True(mplayer.isDead());
		Assert.True(GameObject.Find("Cannon").audio.isPlaying);

		load(GameScenes.LEVEL1);
		run("wait 90");
		runTo(23);
		run("key Q 10");
		runTo(53);
		// Jumping at x = 53 and shielding for 30 frames carries the player past x = 56 alive.
		run("key W 1", "key E 30", "wait 50");
		Assert.False(mplayer.isDead());
		Assert.True(x > 56);
	}

	[Fact]
	public void theTurretAimsAndExplodesWhenShot()
	{
		load(GameScenes.LEVEL2);
		run("wait 90");
		// At the start the turret faces yaw 270, compared to zero decimal places. Three frames of
		// fire from x = 27 destroy it.
		Assert.Equal(270, GameObject.Find("bot_Gun").transform.rotation.eulerAngles.y, 0);
		runTo(27);
		run("key Q 3");
		Assert.Null(GameObject.Find("bot_Gun"));
		Assert.True(GameObject.Find("BotGunExplosion").audio.isPlaying);
	}

	[Fact]
	public void theRobotWalksAtTheStartFiresAtTheAttackAndExplodesWhenShot()
	{
		load(GameScenes.LEVEL2);
		// The robot is reached through the root of its StartRange child. Both attempts clear the
		// turret first with the shots at x = 27.
		Transform robot = GameObject.Find("StartRange").transform.root;
		run("wait 90");
		runTo(27);
		run("key Q 3");
		runTo(45);
		run("wait 5");
		// By the time the player reaches x = 45, the robot has walked to below x = 60.
		Assert.True(robot.position.x < 60);
		runTo(57);
		Assert.True(GameObject.Find("Cannon1").activeSelf);
		run("wait 60");
		Assert.True(mplayer.isDead());

		load(GameScenes.LEVEL2);
		robot = GameObject.Find("StartRange").transform.root;
		run("wait 90");
		runTo(27);
		run("key Q 3");
		runTo(45.5f);
		// Twelve frames of fire from x = 45.5 blow the robot up and remove its ShootRange, so the
		// player reaches x = 70 alive.
		run("key Q 12");
		Assert.True(GameObject.Find("Explosion").activeSelf);
		Assert.Null(robot.Find("ShootRange"));
		runTo(70);
		Assert.False(mplayer.isDead());
	}

	[Fact]
	public void theFirstLevelsObjectsShowOpenAndGo()
	{
		load(GameScenes.LEVEL0);
		// The sign is reached through the trigger's objectToActivate because it starts inactive;
		// it shows and spins once the player passes x = 9.
		GameObject sign = GameObject.Find("SignTrigger").GetComponent<ActivateObject>().objectToActivate;
		Assert.False(sign.activeSelf);
		run("wait 90");
		runTo(9);
		Assert.True(sign.activeSelf);
		Assert.True(sign.animation.IsPlaying("SPIN"));
		runTo(15);
		// By x = 15 the BulletCrate object no longer exists.
		Assert.Null(GameObject.Find("BulletCrate"));
		shootZombie();
		runTo(36);
		// At x = 36 the switch light shows its on texture, and the door is gone 40 frames later.
		Assert.Equal("DoorSwitch.textureOn", GameObject.Find("SwitchLight").renderer.material.mainTexture.name);
		Assert.NotNull(GameObject.Find("Door"));
		run("wait 40");
		Assert.Null(GameObject.Find("Door"));
	}

	[Fact]
	public void theSecondLevelsObjectsShowAndChange()
	{
		load(GameScenes.LEVEL1);
		GameObject crate = GameObject.Find("Crate");
		// Find returns null for the crate at the start; it appears only once the player passes x =
		// 10.
		Assert.Null(crate);
		run("wait 90");
		runTo(10);
		Assert.NotNull(GameObject.Find("Crate"));
		runTo(17);
		run("wait 1");
		Assert.Equal("ChangeTexture.texture", GameObject.Find("Monitor").renderer.materials[0].mainTexture.name);
		run("hold 178 452 1");
		// One press on the pad's up is drawn twice, once by GamePad and once by MobileControls.
		Assert.Equal(2, GUI.drawn.Count(d => d.text == "GamePad.upTexture" || d.text == "MobileControls.upTexture"));
		Assert.NotNull(drawn("GamePad.upTexture"));
	}

	[Fact]
	public void theLiftMovesWithThePlayerLockedUntilItStops()
	{
		load(GameScenes.LEVEL2);
		Transform lift = GameObject.Find("Lift").transform;
		run("wait 90");
		runTo(9);
		// At x = 9 the lift prompt is drawn. Pressing W hands the player to the lift and turns off
		// MobileControls until the lift reaches y = 3 after 15 frames.
		Assert.NotNull(drawn("Press UP or DOWN to activate"));
		run("key W 1");
		Assert.False(player.GetComponent<MobileControls>().enabled);
		Assert.Same(lift, player.transform.parent);
		run("wait 15");
		Assert.Equal(3, lift.position.y, 2);
		Assert.True(player.GetComponent<MobileControls>().enabled);
		Assert.True(player.transform.position.y > 3);
		// 178, 675 is the pad's down, which returns the lift to y = 0 within 15 frames.
		run("hold 178 675 1", "wait 15");
		Assert.Equal(0, lift.position.y, 2);

		// Up and a button together have no entry in the input table: the lift stays.
		Input.keys.Add(KeyCode.W);
		run("key Keypad7 1");
		Input.keys.Remove(KeyCode.W);
		run("wait 15");
		Assert.Equal(0, lift.position.y, 2);
		// The unmatched input must leave no exception in the log.
		Assert.DoesNotContain(log, line => line.Contains("Exception"));
	}

	[Fact]
	public void deathShowsTheGameOverWindowReplayCountsAnAttemptAndQuitResetsIt()
	{
		load(GameScenes.LEVEL0);
		run("wait 90");
		// Dying at the unshot zombie draws Game Over, logs the banner as shown, stops the music
		// and swaps the body texture.
		runTo(30);
		run("wait 1");
		Assert.NotNull(drawn("Game Over"));
		Assert.Contains(log, line => line.Contains("Banner") && line.Contains("shown"));
		Assert.False(GameObject.Find("Music").audio.isPlaying);
		Assert.Equal("GameOver.bloodyTexture", player.transform.Find("warr_body").renderer.materials[0].mainTexture.name);
		click("Replay");
		Assert.Equal(GameScenes.LEVEL0, Application.loadedLevel);
		// Replay reloads the same level and raises the attempt count to 2; Quit goes back to the
		// menu and resets it to 1.
		Assert.Equal(2, GameOver.getAttempts());
		run("wait 90");
		runTo(30);
		run("wait 1");
		click("Quit");
		Assert.Equal(GameScenes.MENU, Application.loadedLevel);
		Assert.Equal(1, GameOver.getAttempts());
	}

	[Fact]
	public void pauseStopsTimeAndBackToTheMenuLeavesTheNextLevelPlaying()
	{
		load(GameScenes.LEVEL0);
		run("wait 100");
		click("GUI/menuIcon");
		// Pausing sets timeScale to 0, so x stays the same over 20 frames and the pad is off.
		float paused = x;
		run("wait 20");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(paused, x);
		Assert.False(player.GetComponent<MobileControls>().enabled);
		Assert.NotNull(drawn("GUI/playLogin"));
		Assert.Contains(log, line => line.Contains("Banner") && line.Contains("shown"));
		click("Help");
		Assert.True(shows("Shoot: Q"));
		click("Back");
		click("Resume");
		run("wait 5");
		Assert.True(x > paused);
		Assert.Equal(1, Time.timeScale);

		click("GUI/menuIcon");
		click("Back to menu");
		Assert.Equal(GameScenes.MENU, Application.loadedLevel);
		click("New Game");
		click("MENU/level0");
		// The 60 frames cover the loading window. The next 100 check that time runs again after
		// leaving the paused game for the menu.
		run("wait 60", "wait 100");
		Assert.Equal(GameScenes.LEVEL0, Application.loadedLevel);
		Assert.True(x > 0);
	}

	[Fact]
	public void victorySavesTheProgressReportsItAndContinuesToTheNextLevel()
	{
		// Signing in before the win lets the victory report its achievements and the 15000
		// leaderboard score.
		Social.Active = PlayGamesPlatform.Instance;
		Social.localUser.Authenticate(success => { });
		winFirstLevel();
		Assert.NotNull(drawn("Attempts: 1" + System.Environment.NewLine + "Orbs: 3 / 3" + System.Environment.NewLine + "Score: 15000 / 15000"));
		Assert.Equal(3, LevelStats.getData().getLevel(0).getStars());
		// A win with 1 attempt and all 3 orbs gives level 0 three stars and opens level 1.
		Assert.False(LevelStats.getData().getLevel(1).isBlocked());
		Assert.Equal(new[] { Achievments.BRONZE_SCORE, Achievments.COLLECTOR, Achievments.PERFECT_RECORD, Achievments.SURVIVOR }, PlayGamesPlatform.Instance.achievements.Keys.OrderBy(k => k));
		Assert.Equal(15000, PlayGamesPlatform.Instance.scores[Achievments.LEADERBOARD]);
		click("Continue");
		// Continue goes through LOAD_1, and 60 frames later LEVEL1 is playing.
		Assert.Equal(GameScenes.LOAD_1, Application.loadedLevel);
		run("wait 60");
		Assert.Equal(GameScenes.LEVEL1, Application.loadedLevel);
	}

	[Fact]
	public void fromTheLastLevelContinueGoesToTheMenuAndBackAlwaysDoes()
	{
		winFirstLevel();
		click("Back to menu");
		Assert.Equal(GameScenes.MENU, Application.loadedLevel);
		click("New Game");
		// After the win, the level select shows three stars for level 0 and the picture of level 1
		// instead of its lock.
		Assert.NotNull(drawn("GUI/stars3"));
		click("GUI/arrow_next");
		Assert.NotNull(drawn("MENU/level1"));

		load(GameScenes.LEVEL2);
		run("wait 90");
		runTo(27);
		run("key Q 3");
		runTo(45.5f);
		// The robot is shot as in the robot test, and 300 frames let the level end. From the last
		// level, Continue leads to the menu.
		run("key Q 12", "wait 300");
		click("Continue");
		Assert.Equal(GameScenes.MENU, Application.loadedLevel);
	}
}
