/*
 * Drives whole runs through the typed-command harness and checks the game's rules by reading
 * object positions, labels, components and the shared GameProperty.init fields after set waits.
 * Each test enters a run with StartRun, so upgrade levels written to GameProperty.init before that
 * call apply to the run; tests that change a level later reload the run with BtnRestart and a
 * short wait. Hover keeps the hero clear of the track for long waits, so spawning, enemies, regen
 * and the magnet can be watched without the run ending.
 */
using UnityEngine;
using Xunit;

public class MainTests : GameTest {

	/// <summary>
	/// Find returns null when no active object has the name, so false covers both a deactivated and
	/// a destroyed object.
	/// </summary>
	static bool Active(string name) {
		return GameObject.Find(name) != null;
	}

	/// <summary>
	/// Builds a 1 by 2 box at ground height, the given distance ahead of the hero, whose tag and
	/// trigger flag decide how the hero's collision handles it: a trigger pit or a solid wall. With
	/// the hero at x 5 and ahead 3, the box stands at x 8.
	/// </summary>
	static GameObject Place(string name, string tag, float ahead, bool isTrigger) {
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.transform.position = new Vector3(X("Hero") + ahead, 0, 0);
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(1, 2);
		box.isTrigger = isTrigger;
		return go;
	}

	[Fact]
	public void TheHeroRunsFasterAndScoresWhileTheCameraKeepsItsOffset() {
		StartRun();
		Type("wait 4.1");
		Assert.InRange(X("Hero"), 20, 21);
		Assert.Equal(5, X("Main Camera") - X("Hero"), 3);
		// The speed has risen from the 250 that the pause test reads while frozen.
		Assert.Equal(252, GameProperty.init.runningSpeed);
		float score = float.Parse(Text("txtScore"));
		Assert.InRange(score, 100, 140);
		// The Runner marker maps score 0 to 1000 onto x -100 to 100; a score of 120 gives -100 +
		// 24 = -76.
		Assert.Equal(-100 + 200 * score / 1000, X("Runner"), 3);
		Assert.False(Get<TweenScale>("Champion").enabled);
		GameProperty.init.score = 1000;
		Type("wait 0.1");
		Assert.True(Get<TweenScale>("Champion").enabled);
	}

	[Fact]
	public void SegmentsChainFromTheStartWayAndLampsAndMagnetsAppearAhead() {
		StartRun();
		Type("wait 2.1");
		Assert.Equal(new Vector3(30, -2.8f, 0), GameObject.Find("Segment").transform.position);
		Assert.Equal(20, X("Lamp"));
		// Hovering lets a 30 s run go on without obstacles ending it, so segments, lamps and
		// magnet items keep being laid ahead of the hero.
		Hover();
		Type("wait 30");
		Assert.InRange(X("Hero") - X("Segment"), 10, 40);
		Assert.InRange(X("Lamp"), 90, 160);
		Assert.Equal(0.5f, Y("MagnetItem"));
		Assert.InRange(X("MagnetItem") - 25, 74, 150);
	}

	[Fact]
	public void UpOrTheJumpButtonJumpsOnceUnlessPaused() {
		StartRun();
		Type("wait 0.5", "key up", "wait 0.3");
		Assert.True(Y("Hero") > 1.5f);
		Assert.Equal("jump", Get<AudioSource>("Sound").clip.name);
		// A second press while still airborne does not jump again: the hero is back on the ground
		// 0.7 s later and the run clip is playing.
		Type("key up", "wait 0.7");
		Assert.Equal(0, Y("Hero"), 2);
		Assert.Equal("run", Get<AudioSource>("Sound").clip.name);
		Type("click BtnJump", "wait 0.3");
		Assert.True(Y("Hero") > 1.5f);
		// The second jump lands within the 1 s wait, so the hero is grounded when the key is
		// pressed under pause.
		Type("wait 1", "click BtnPause", "key up", "wait 0.3");
		Assert.Equal(0, Y("Hero"), 2);
	}

	[Fact]
	public void ATapFiresTowardThePointOncePerCooldownAndNotThroughButtonsOrPause() {
		StartRun();
		// The harness maps the camera position to screen point (400, 240), so a y of 400 lies
		// above it and the bullet flies upward.
		Type("wait 0.5", "tap 700 400");
		Assert.True(Get<Rigidbody2D>("Bullet").velocity.y > 0);
		Assert.True(Get<AudioSource>("GunSound").isPlaying);
		Assert.Equal("IsThrow", Get<Animator>("Hero").lastTrigger);
		Type("wait 0.5", "tap 700 400");
		// The slider shows the elapsed part of the cooldown: about 0.5 of the 1 s at level 0, and
		// the refused second tap does not reset it.
		Assert.True(Get<UISlider>("BtnFire").value > 0.5f);
		Type("wait 1.2");
		Assert.False(Active("Bullet"));
		Type("click BtnPause");
		Assert.False(Active("Bullet"));
		Type("tap 700 400");
		Assert.False(Active("Bullet"));
	}

	[Fact]
	public void TheCooldownIsOneSecondLessAnEighthForEachLevel() {
		GameProperty.init.levelCoolDown = 2;
		StartRun();
		Type("tap 700 400", "wait 0.8", "tap 700 400");
		// Level 2 gives 1 - 2/8 = 0.75 s, so the tap at 0.8 s fires again and the slider restarts
		// near 0.
		Assert.True(Get<UISlider>("BtnFire").value < 0.1f);
		Type("click BtnRestart", "wait 0.04");
		GameProperty.init.levelCoolDown = 0;
		// Level 0 keeps the full 1 s, so the tap at 0.8 s is refused and the slider fills on past
		// 0.8.
		Type("click BtnRestart", "wait 0.04", "tap 700 400", "wait 0.8", "tap 700 400");
		Assert.True(Get<UISlider>("BtnFire").value > 0.8f);
	}

	[Fact]
	public void EnemiesWakeWithinTheirDistanceAndMove() {
		StartRun();
		Hover();
		Type("wait 3");
		Transform bat = GameObject.Find("Bat").transform, walker = GameObject.Find("SkeletonWalking").transform;
		Transform ghost = GameObject.Find("FlyingGhost").transform;
		// Bat and walker hold their spawn spots until the hero comes near, then move left; the bat
		// also leaves its height.
		Assert.Equal(40, bat.position.x);
		Type("wait 2.1");
		Assert.True(bat.position.x < 39);
		Assert.NotEqual(0.6f, bat.position.y);
		Assert.Equal(58, walker.position.x);
		Type("wait 3.9");
		Assert.True(walker.position.x < 56);
		Assert.Equal("IsPlay", Get<Animator>("SkeletonGrounded").lastTrigger);
		Assert.True(ghost.position.x > 57);
		Type("wait 4");
		Assert.True(ghost.position.x < 58);
		Assert.True(ghost.position.y < 1);
	}

	/// <summary>
	/// Fires at the enemy and waits until the bullet is gone; returns the score it added.
	/// </summary>
	float Shoot(string enemy) {
		Type(TapAt(enemy));
		// before is refreshed on every step while the bullet exists, so the result is only the
		// score gained in the step where the bullet hit and vanished, not the running score earned
		// during its flight.
		float before = GameProperty.init.score;
		while (Active("Bullet")) {
			before = GameProperty.init.score;
			Type("wait 0.02");
		}
		return GameProperty.init.score - before;
	}

	[Fact]
	public void ABulletTakesOnePlusTheFireLevelAndAKillScoresFifteen() {
		StartRun();
		Hover();
		Type("wait 6");
		GameObject skeleton = GameObject.Find("SkeletonGrounded");
		// At fire level 0 one bullet leaves the skeleton alive and tints it grey for under 0.3 s;
		// the second hit kills it.
		Shoot("SkeletonGrounded");
		Assert.True(skeleton.activeSelf);
		Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1), skeleton.GetComponent<SpriteRenderer>().color);
		Type("wait 0.3");
		Assert.Equal(new Color(1, 1, 1, 1), skeleton.GetComponent<SpriteRenderer>().color);
		// 15 for the kill plus the running score of one 0.02 s step.
		Assert.InRange(Shoot("SkeletonGrounded"), 15, 16);
		Assert.False(skeleton.activeSelf);
		Assert.True(Active("Smoke"));

		// At level 1 a single bullet is enough to kill.
		GameProperty.init.levelFire = 1;
		Type("click BtnRestart", "wait 0.04");
		Hover();
		Type("wait 6");
		skeleton = GameObject.Find("SkeletonGrounded");
		Shoot("SkeletonGrounded");
		Assert.False(skeleton.activeSelf);
	}

	[Fact]
	public void AnEnemyHurtsOnceAndRegenGivesHeartsBackUpToFive() {
		GameProperty.init.levelHealthRegen = 4;
		StartRun();
		Assert.True(Active("RegenBar"));
		Type("wait 7");
		// The run reaches an enemy within 7 s and loses one heart.
		Assert.False(Active("Heart3"));
		Assert.True(Active("Heart2"));
		Hover();
		Type("wait 14");
		Assert.True(Active("Heart3"));
		Assert.False(Active("Heart4"));
		Type("wait 40");
		// Regen goes on to five hearts, and the regen bar hides once the hearts are full.
		Assert.True(Active("Heart5"));
		Assert.False(Active("RegenBar"));
		MainCharacter.init.GetHurt(1);
		// After a hurt the heart returns between 19 and 20.5 s later.
		Type("wait 19");
		Assert.False(Active("Heart5"));
		Type("wait 1.5");
		Assert.True(Active("Heart5"));
	}

	[Fact]
	public void CoinsAreTakenWithRisingPitch() {
		StartRun();
		Type("wait 7.2");
		// Four coins within 7.2 s; the coin sound's pitch has risen to 1.6 by the fourth.
		Assert.Equal("4", Text("txtCoin"));
		Assert.Equal(1.6f, Get<AudioSource>("CoinSound").pitch, 3);
		Assert.Equal(4, GameProperty.init.coin);
	}

	[Fact]
	public void TheMagnetPullsCoinsForTenSecondsAndHalfAgainAtLevelOneFromItsLastPickup() {
		GameProperty.init.levelMagnet = 1;
		StartRun();
		// Placed 1 unit ahead, the item is picked up within 0.2 s.
		Object.Instantiate(GameController.init.magnetItem, new Vector3(X("Hero") + 1, 0, 0), Quaternion.identity);
		Type("wait 0.2");
		Assert.True(Active("Magnet"));
		Assert.False(Active("MagnetItem"));
		Type("wait 5.8");
		Assert.True(X("Hero") < 32);
		Assert.NotEqual("0", Text("txtCoin"));
		Hover();
		Type("wait 8.5");
		// Level 1 gives 15 s: the magnet still runs at 14.5 s and is gone at 15.5 s.
		Assert.True(Get<UISlider>("MagnetBar").value > 0);
		Type("wait 1");
		Assert.False(Active("Magnet"));
		Assert.Equal(0, Get<UISlider>("MagnetBar").value);

		// Items at y 10 meet the hovering hero; the second pickup 5 s later restarts the 15 s from
		// itself, so the magnet lasts until between 14.5 and 15.5 s after that pickup.
		Object.Instantiate(GameController.init.magnetItem, new Vector3(X("Hero") + 1, 10, 0), Quaternion.identity);
		Type("wait 5");
		Object.Instantiate(GameController.init.magnetItem, new Vector3(X("Hero") + 1, 10, 0), Quaternion.identity);
		Type("wait 10.5");
		Assert.True(Active("Magnet"));
		Type("wait 4");
		Assert.True(Active("Magnet"));
		Type("wait 1");
		Assert.False(Active("Magnet"));
	}

	[Fact]
	public void PauseFreezesTheRunAndResumeUndoesIt() {
		StartRun();
		Type("wait 1", "click BtnPause", "wait 1.1");
		// Pausing slides PausePanel to y 0, fades GamePanel out within 1.1 s, stops the run sound
		// and freezes position and score.
		Assert.Equal(0, Y("PausePanel"));
		Assert.Equal(0, Get<TweenAlpha>("GamePanel").value);
		Assert.False(Get<AudioSource>("Sound").isPlaying);
		float x = X("Hero");
		string score = Text("txtScore");
		Type("wait 3");
		Assert.Equal(x, X("Hero"));
		Assert.Equal(score, Text("txtScore"));
		Assert.Equal(250, GameProperty.init.runningSpeed);
		Type("click BtnResume", "wait 1.1");
		Assert.Equal(1500, Y("PausePanel"));
		Assert.Equal(1, Get<TweenAlpha>("GamePanel").value);
		Assert.True(X("Hero") > x + 4);
		Assert.NotEqual(score, Text("txtScore"));
	}

	[Fact]
	public void EscapePausesBehindTheExitPanelUntilEscapeOrResume() {
		StartRun();
		Type("wait 1", "key escape");
		// Escape during a run opens ExitPanel at x 0 and freezes the hero; a second escape closes
		// it and the run moves on.
		Assert.Equal(0, X("ExitPanel"));
		float x = X("Hero");
		Type("wait 1");
		Assert.Equal(x, X("Hero"));
		Type("key escape", "wait 0.5");
		Assert.Equal(1500, X("ExitPanel"));
		Assert.True(X("Hero") > x);
		Type("key escape", "click BtnResumeExit");
		Assert.Equal(1500, X("ExitPanel"));
		Assert.False(GameProperty.init.isPause);
		Type("key escape", "click BtnYes");
		Assert.True(Host.QuitCalled);
	}

	[Fact]
	public void GameOverShowsTheScoreAndTalliesTheCoinsIntoTheSavedTotal() {
		GameProperty.init.totalCoin = 100;
		StartRun();
		// Without Hover the run ends within 11 s.
		string printed = Type("wait 11");
		Assert.Contains("Ad stand-in: interstitial shown", printed);
		Assert.Equal("IsDead", Get<Animator>("Hero").lastTrigger);
		Assert.Equal(0, X("GameOverPanel"));
		Assert.InRange(float.Parse(Text("txtGOScore")), 150, 260);
		// Starting from the menu lifted the high score to 1000.
		Assert.Equal("1000", Text("txtGOHighScore"));
		Assert.Equal("0", Text("txtGOCoin"));
		// The run's four coins raise the saved total from 100 to 104.
		Assert.Equal("104", Text("txtTotalCoin"));
		Assert.Equal(104, GameProperty.init.totalCoin);
		Assert.False(Active("txtAwesome"));

		Type("click BtnShop", "wait 1.1", "click BtnFireDamage");
		Assert.Equal(0, X("ShopPanel"));
		// Fire level 1 costs 75 here too, as from the menu.
		Assert.Equal(29, GameProperty.init.totalCoin);
		Assert.Equal(1, GameProperty.init.levelFire);
		Assert.Contains("Scene Menu", Type("click BtnHome"));
	}

	[Fact]
	public void LosingTheLastHeartOnARecordSavesItAndShowsAwesome() {
		StartRun();
		// Three hurts empty the hearts with a record score: the high score is saved within 1.4 s,
		// and txtAwesome shows only after 1.6 s.
		GameProperty.init.score = 1500;
		MainCharacter.init.GetHurt(3);
		Type("wait 1.4");
		Assert.True(GameProperty.init.highScore >= 1500);
		Assert.False(Active("txtAwesome"));
		Type("wait 0.2");
		Assert.True(Active("txtAwesome"));
	}

	[Fact]
	public void ADeadTriggerOrAWallThatBlocksTheHeroEndsTheRun() {
		StartRun();
		// A trigger tagged Dead 1 unit ahead ends the run within 0.1 s.
		Place("Pit", "Dead", 1, true);
		Type("wait 0.1");
		Assert.True(GameProperty.init.isDead);

		Type("click BtnRestart", "wait 0.04");
		Place("Wall", "Obstacle", 3, false);
		// A wall 3 ahead stops the hero 1 unit short of its centre, and the run ends between 0.3
		// and 0.6 s.
		Type("wait 0.3");
		Assert.False(GameProperty.init.isDead);
		Type("wait 0.3");
		Assert.True(GameProperty.init.isDead);
		Assert.Equal(X("Wall") - 1, X("Hero"), 2);
	}

	[Fact]
	public void SoundButtonMutesAndUnmutes() {
		StartRun();
		// The pause panel's sound button sets the global AudioListener volume, which GameTest
		// resets to 1 before each test.
		Type("click BtnPause", "click BtnSound");
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal("BtnSoundOff", Get<UISprite>("SoundIcon").spriteName);
		Type("click BtnSound");
		Assert.Equal(1, AudioListener.volume);
		Assert.Equal("BtnSound", Get<UISprite>("SoundIcon").spriteName);
	}

	[Fact]
	public void AWrongCommandOrNameIsToldAndTheGameGoesOn() {
		// Bad commands only print a message; the later valid commands still run.
		string printed = Type("fly", "wait soon", "click Nothing", "show Nothing", "click BtnShop", "wait 1.1");
		Assert.Contains("Unknown command: fly", printed);
		Assert.Contains("Unknown command: wait soon", printed);
		Assert.Contains("No active object named Nothing", printed);
		Assert.Equal(0, X("ShopPanel"));
	}
}
