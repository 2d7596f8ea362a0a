/*
 * Drives whole runs through Play's helpers and checks the game's rules: the meter's bands and
 * limits, ticks after losing, saving and loading, which clicks count as jumps, what a ride begun
 * by touching a Card ignores, the laser and turret, wave timing, scenery removal and parted
 * markers. Each test starts anew with Begin, mostly pressing Start for one frame, then sets
 * MainScript fields directly and lets the scripts react over "frames n". The assembly attribute
 * runs the tests one at a time, as Play and Host keep static state.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;
using static Play;

// The rules the features rest on.
public class Rules {
	[Fact]
	public void MeterBandsSetTheTimeScaleAndEffectsAndTheBordersKeepThePreviousOne () {
		Begin ("", true);
		Main.timer = 10000;
		Main.speed = 151;
		Do ("frames 1");
		// At 151 the scale is 1.5 with the high sprite shown and bloom 0.55; at exactly 150 the
		// sprite turns off but the scale stays 1.5, so the border keeps the earlier band.
		Assert.Equal (1.5f, Time.timeScale);
		Assert.True (Main.high.GetComponent<SpriteRenderer> ().enabled);
		Assert.Equal (0.55f, Camera.main.GetComponent<Bloom> ().bloomIntensity);

		Main.speed = 150;
		Do ("frames 1");
		Assert.Equal (1.5f, Time.timeScale);
		Assert.False (Main.high.GetComponent<SpriteRenderer> ().enabled);

		// 100 gives scale 1 and bloom 0.35; 60 is a border and keeps 1, while 59 drops to 0.5 with
		// bloom 0.15 and grayscale on.
		Main.speed = 100;
		Do ("frames 1");
		Assert.Equal (1f, Time.timeScale);
		Assert.Equal (0.35f, Camera.main.GetComponent<Bloom> ().bloomIntensity);

		Main.speed = 60;
		Do ("frames 1");
		Assert.Equal (1f, Time.timeScale);

		Main.speed = 59;
		Do ("frames 1");
		Assert.Equal (0.5f, Time.timeScale);
		Assert.Equal (0.15f, Camera.main.GetComponent<Bloom> ().bloomIntensity);
		Assert.True (Camera.main.GetComponent<Grayscale> ().enabled);
	}

	// Held during a ride and a pause is in the features' own tests.
	[Fact]
	public void TickIsHeldAfterLosing () {
		Begin ("", true);
		Do ("touch Player Laser");
		// After losing to the laser, a timer of 1 and ten frames must leave score 0 and the meter
		// at 75.
		Main.timer = 1;
		Do ("frames 10");
		Assert.Equal (0, Main.score);
		Assert.Equal (75f, Main.speed);
	}

	[Fact]
	public void MeterAboveTheLimitLosesAtOneNinetyOrTwoTwentyAfterTheUpgrade () {
		foreach (int limit in new[] { 190, 220 }) {
			// The saved speed line sets the limit: a meter equal to it goes on, one above it loses
			// and plays Death.
			Begin ("speed=" + limit, true);
			Main.timer = 10000;
			Main.speed = limit;
			Do ("frames 1");
			Assert.False (Main.lose);
			Main.speed = limit + 1;
			Do ("frames 1");
			Assert.True (Main.lose);
			Assert.Equal ("Death", Hero.GetComponent<Animator> ().state);
		}
	}

	[Fact]
	public void SavingWritesTheBestScoreOnlyWhenBeatenAndCoinsAlwaysAndLoadTurnsZerosIntoDefaults () {
		Begin ("maxscore=50", true);
		Main.score = 9;
		Spawn (s => s.coin, -2f);
		// One coin and a loss at score 9 under a best of 50 draws the old best; going to the menu
		// keeps maxscore=50 but saves money=1.
		Do ("touch Player Coin", "touch Player Laser", "frames 1");
		Assert.True (Drew ("\"Best score: 50\""));
		Do (LoseToMenu, "frames 1");
		Assert.Contains ("maxscore=50", Saved);
		Assert.Contains ("money=1", Saved);

		Do (StartButton, "frames 1");
		Main.score = 51;
		// A score of 51 beats the best, so Try again after losing writes it.
		Do ("touch Player Laser", "frames 1", TryAgain);
		Assert.Contains ("maxscore=51", Saved);

		// Zero saved values load as defaults, speed 190 and bike timer 300.
		Begin ("speed=0\nbike=0");
		Assert.Equal (190, Controller.speed);
		Assert.Equal (300f, Controller.biketimer);
	}

	[Fact]
	public void MinusOnlyAboveSixtyRideRefusesControlsAndButtonTapsAreNoJump () {
		Begin ("", true);
		Main.timer = 10000;
		Main.speed = 60;
		// At exactly 60 Minus leaves the meter; Plus, Minus and Pause clicks must not set the jump
		// flag.
		Do (Minus);
		Assert.Equal (60f, Main.speed);
		Do (Plus);
		Assert.False (Hero.jump);
		Do (Minus);
		Assert.False (Hero.jump);
		Do (Pause);
		Assert.False (Hero.jump);

		Begin ("", true);
		Spawn (s => s.card, -2f);
		// In a ride the meter stays 75 and a tap adds no upward force.
		Do ("touch Player Card", "frames 1", Plus, Minus, Tap);
		Assert.Equal (75f, Main.speed);
		Assert.Equal (0f, Hero.GetComponent<Rigidbody2D> ().force.y);
	}

	[Fact]
	public void ContactsAreIgnoredDuringARideAndTheRideEnds () {
		Begin ("", true);
		Spawn (s => s.card, -2f);
		Spawn (s => s.coin, -2f);
		Do ("touch Player Card", "frames 1", "touch Player Laser", "touch Player Coin");
		Assert.False (Main.lose);
		Assert.Equal (0, Main.coins);

		// Taps still fail to jump while the bike timer is under 2; once it reaches -1 a tap jumps
		// and the laser loses again.
		Until (() => Hero.biketimer < 2f, 700);
		Do (Tap);
		Assert.False (Hero.jump);
		Until (() => Hero.biketimer <= -1f, 10);
		Do (Tap);
		Assert.True (Hero.jump);
		Do ("touch Player Laser");
		Assert.True (Main.lose);
	}

	[Fact]
	public void LaserStaysAtSixtyAndAboveInARideAndAfterLosingAndTurretIsSilentOutOfRangeAndAfterLosing () {
		// Each hold must freeze the laser for 30 frames: meter 60 alone, or meter 50 with a ride
		// or after losing.
		foreach (string hold in new[] { "frames 1", "touch Player Card", "touch Player Laser" }) {
			Begin ("", true);
			Spawn (s => s.card, -2f);
			Main.timer = 10000;
			Main.speed = hold == "frames 1" ? 60 : 50;
			Do (hold);
			Vector3 laser = Tagged<Transform> ("Laser").position;
			Do ("frames 30");
			Assert.Equal (laser.x, Tagged<Transform> ("Laser").position.x);
		}

		Begin ("", true);
		Spawn (s => s.turret, 10f);
		Do ("frames 1");
		Assert.Null (GameObject.FindGameObjectWithTag ("Bullet"));
		Do ("touch Player Laser");
		Spawn (s => s.turret, 0f);
		Do ("frames 1");
		Assert.Null (GameObject.FindGameObjectWithTag ("Bullet"));
	}

	[Fact]
	public void WavesComeTwiceAsOftenInARide () {
		Begin ("", true);
		SpawnScript spawn = Named ("Spawner").GetComponent<SpawnScript> ();
		// In a ride, once the timer falls to 3 the next wave's timer lands between 98 and 130,
		// about half the first one's 198 or more.
		Assert.True (spawn.timer >= 198f);
		Spawn (s => s.card, -2f);
		Do ("touch Player Card");
		Until (() => spawn.timer <= 3f, 200);
		Do ("frames 2");
		Assert.InRange (spawn.timer, 98f, 130f);
	}

	[Fact]
	public void FloorLoopsPastMinus826AndOtherSceneryGoesPastThirtyUnits () {
		Begin ("", true);
		GameObject floor = GameObject.FindGameObjectWithTag ("Floor");
		GameObject first = Obstacle ();
		// The floor is removed once left of -8.26 and its replacement sits near -1.58 to one
		// decimal; the first obstacle goes between -30.2 and -30.
		Until (() => !Host.objects.Contains (floor), 500);
		Assert.True (floor.transform.position.x < -8.26f);
		Assert.Equal (-1.58f, Tagged<Transform> ("Floor").position.x, 1);

		Until (() => !Host.objects.Contains (first), 5000);
		Assert.InRange (first.transform.position.x, -30.2f, -30f);
	}

	[Fact]
	public void PartedMarkerGivesNothingOnAClick () {
		Begin ("", true);
		Do (Tap);
		float speed = Main.speed;
		// Touching then parting the Point Zone before a tap leaves the meter unchanged and the
		// Point marker in place.
		Do ("touch Point Zone", "part Point Zone", Tap, "frames 1");
		Assert.Equal (speed, Main.speed);
		Assert.NotNull (GameObject.FindGameObjectWithTag ("Point"));
	}
}
