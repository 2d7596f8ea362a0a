/*
 * Plays the game through Program.Do command lines and the helpers from Play, checking script
 * fields, component state, saved settings and the GUI calls of the last frame. Each test starts
 * over with Begin, so none depends on another. Several drive the game to a state with Until or a
 * bounded loop and then compare numbers within ranges.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;
using static Play;

// One test for each thing the game does, each from the start of the game.
public class Features {
	[Fact]
	public void MenuShowsItsButtonsInTheSavedLanguageStartsTheRunAndQuits () {
		Begin ("lang=1");
		// With lang=1 saved, the Russian labels are drawn; the default draws the English ones.
		Assert.True (Drew ("\"Начать\"") && Drew ("\"Магазин\"") && Drew ("\"Настройки\"") && Drew ("\"Выход\""));
		Do (StartButton, "frames 1");
		// 75 is the meter's value on a fresh run.
		Assert.Equal (75f, Main.speed);

		Begin ();
		Assert.True (Drew ("\"Start\"") && Drew ("\"Store\"") && Drew ("\"Settings\"") && Drew ("\"Quit\""));
		// Quit makes Do return false, which also ends the loop in Program.Main.
		Assert.False (Program.Do (QuitButton, System.IO.TextWriter.Null));
	}

	[Fact]
	public void SettingsSetTheVolumeEveryAudioSourceFollowsAndSwitchTheLanguage () {
		Begin ();
		Do (SettingsButton, "click 783 300", "frames 1");
		Assert.InRange (Controller.musiclevel, 0.79f, 0.8f);
		// The new level must reach the camera's AudioSource by the next frame.
		Assert.Equal (Controller.musiclevel, Camera.main.GetComponent<AudioSource> ().volume);

		Do ("click 640 380");
		Assert.Equal (1, Controller.russian);
		// The language is saved by the click itself, before any further frame.
		Assert.Contains ("lang=1", Saved);
		Do ("click 640 460", "frames 1");
		Assert.True (Drew ("\"Начать\""));

		Do (StartButton, "frames 1");
		// The hero's AudioSource in the run follows the same level, so the volume survives the
		// scene load.
		Assert.Equal (Controller.musiclevel, Hero.GetComponent<AudioSource> ().volume);
	}

	[Fact]
	public void StoreSellsTheThreeUpgradesForCoinsAndSavesThem () {
		Begin ("money=100");
		Do (StoreButton, "click 200 150", "frames 1");
		Assert.True (Drew ("Full tank"));
		Do (Buy, "click 350 150", Buy, "click 550 150", "frames 1");
		Assert.True (Drew ("Sedatives"));
		Do (Buy);
		// Three buys take 100 coins down to 10, so the three upgrades cost 90 together.
		Assert.Equal (10, Camera.main.GetComponent<MenuScript> ().coins);
		Assert.Equal (400f, Controller.biketimer);
		Assert.Equal (220, Controller.speed);
		Assert.Contains ("money=10", Saved);
		Assert.Contains ("bike=400", Saved);
		Assert.Contains ("speed=220", Saved);

		Do ("click 200 150", Buy);
		// With 10 coins left, a further buy leaves the coins unchanged.
		Assert.Equal (10, Camera.main.GetComponent<MenuScript> ().coins);

		Do ("click 80 70", "frames 1", StartButton, "frames 1");
		Assert.True (Hero.biketimer > 390f);
	}

	[Fact]
	public void RunTicksTheMeterAndScoreAndShowsTheHud () {
		Begin ("money=4", true);
		Assert.Equal (75f, Main.speed);
		// With money=4 the HUD draws the meter 75 and the coin count 4 as labels.
		Assert.True (Drew ("Label \"75\"") && Drew ("Label \"4\""));
		Assert.Equal (1f, Time.timeScale);
		Assert.Equal (0.35f, Camera.main.GetComponent<Bloom> ().bloomIntensity);
		Assert.False (Camera.main.GetComponent<Grayscale> ().enabled);

		Do ("frames 97");
		Assert.Equal (0, Main.score);
		Do ("frames 3");
		// No score after 97 frames but some after 100, so the first score tick falls in frames 98
		// to 100, by which time the meter has fallen from 75 into 61–70.
		Assert.InRange (Main.score, 1, 9);
		Assert.InRange (Main.speed, 61f, 70f);
	}

	[Fact]
	public void PlusMinusAndATapMoveTheMeterAndTheHeroJumpsAndLands () {
		Begin ("", true);
		Do (Plus);
		// From 75, Plus lands in 85–89; Minus then takes off 10–14.
		Assert.InRange (Main.speed, 85f, 89f);
		float speed = Main.speed;
		Do (Minus);
		Assert.InRange (speed - Main.speed, 10f, 14f);

		speed = Main.speed;
		Do (Tap);
		// A tap raises the meter by 20–39 and starts a jump, which shows the jump sprite and stops
		// the animator until the hero hits the floor.
		Assert.InRange (Main.speed - speed, 20f, 39f);
		Assert.True (Hero.jump);
		Assert.Equal ("jump", Hero.GetComponent<SpriteRenderer> ().sprite.name);
		Assert.False (Hero.GetComponent<Animator> ().enabled);

		Do ("hit Player Floor", "frames 1");
		Assert.False (Hero.jump);
		Assert.True (Hero.GetComponent<Animator> ().enabled);
		Assert.Equal ("Walk", Hero.GetComponent<Animator> ().state);
	}

	[Fact]
	public void PauseStopsTheRunSetsTheVolumeAndGoesOnOrBackToTheMenu () {
		Begin ("", true);
		Do (Minus, Minus, Pause);
		Vector3 floor = Tagged<Transform> ("Floor").position;
		Vector3 laser = Tagged<Transform> ("Laser").position;
		// With timeScale 0, deltaTime is 1/60 × 0 = 0, so 200 paused frames move neither the floor
		// nor the laser and add no score.
		Do ("frames 200");
		Assert.True (Main.pause);
		Assert.Equal (0, Main.score);
		Assert.Equal (0f, Time.timeScale);
		Assert.Equal (floor.x, Tagged<Transform> ("Floor").position.x);
		Assert.Equal (laser.x, Tagged<Transform> ("Laser").position.x);
		Assert.True (Drew ("\"Continue\""));

		Do ("click 783 270", "frames 1");
		Assert.InRange (Controller.musiclevel, 0.79f, 0.8f);
		Assert.Equal (Controller.musiclevel, Camera.main.GetComponent<AudioSource> ().volume);

		Do (Continue);
		Assert.False (Main.pause);
		Assert.Equal (1f, Time.timeScale);

		Spawn (s => s.coin, -2f);
		Do ("touch Player Coin", Pause, PauseToMenu, "frames 1");
		Assert.NotNull (Camera.main.GetComponent<MenuScript> ());
		Assert.Equal (1f, Time.timeScale);
		// The coin taken before leaving is saved as money=1 on the way back to the menu, where
		// timeScale is 1 again.
		Assert.Contains ("money=1", Saved);
	}

	[Fact]
	public void LosingShowsTheScoresAndSavesOnTryAgainOrToMenu () {
		Begin ("", true);
		Do ("frames 101");
		// Presses Plus until lose is set, at most 20 times.
		for (int i = 0; i < 20 && !Main.lose; i++) {
			Do (Plus);
		}
		Assert.True (Main.lose);
		int score = Main.score;
		Assert.Equal ("Death", Hero.GetComponent<Animator> ().state);
		Assert.True (Camera.main.GetComponent<Grayscale> ().enabled);
		Assert.True (Drew ("\"Your score: " + score + "\"") && Drew ("\"Best score: " + score + "\""));

		Do (TryAgain, "frames 1");
		// Try again saves the best score and resets the meter to 75.
		Assert.Contains ("maxscore=" + score, Saved);
		Assert.False (Main.lose);
		Assert.Equal (75f, Main.speed);

		Do ("touch Player Laser", "frames 1");
		Assert.True (Main.lose);
		Assert.Equal ("LaserDeath", Hero.GetComponent<Animator> ().state);

		Do (TryAgain, "frames 1");
		Spawn (s => s.turret.GetComponent<GunScript> ().bullet, -2f);
		Do ("touch Player Bullet", "frames 1");
		Assert.True (Main.lose);
		Assert.Equal ("laserdeath", Hero.GetComponent<AudioSource> ().played.name);
		// A bullet kills as the laser does, plays the laserdeath clip and is itself destroyed.
		Assert.Null (GameObject.FindGameObjectWithTag ("Bullet"));

		Do (LoseToMenu, "frames 1");
		Assert.NotNull (Camera.main.GetComponent<MenuScript> ());
	}

	[Fact]
	public void CoinsWallsAndCardsAreTakenAndTheRideRunsOut () {
		Begin ("", true);
		Spawn (s => s.coin, -2f);
		int coins = GameObject.FindGameObjectsWithTag ("Coin").Length;
		Do ("touch Player Coin", "frames 1");
		Assert.Equal (1, Main.coins);
		Assert.Equal (coins - 1, GameObject.FindGameObjectsWithTag ("Coin").Length);
		Assert.True (Drew ("Label \"1\""));

		Spawn (s => s.card, -2f);
		int cards = GameObject.FindGameObjectsWithTag ("Card").Length;
		// A card starts the ride: the collider goes off, the hero rises above -4.2, the music
		// pitch becomes 1.3 and Floor scrolls at 6, the constant2 that Run gives it.
		Do ("touch Player Card", "frames 2");
		Assert.Equal (cards - 1, GameObject.FindGameObjectsWithTag ("Card").Length);
		Assert.False (Hero.GetComponent<BoxCollider2D> ().enabled);
		Assert.Equal ("Bike", Hero.GetComponent<Animator> ().state);
		Assert.True (Hero.transform.position.y > -4.2f);
		Assert.Equal (1.3f, Camera.main.GetComponent<AudioSource> ().pitch);
		Assert.Equal (6f, Tagged<ParallaxScript> ("Floor").speed);
		float speed = Main.speed;
		Do ("frames 300");
		// During 300 frames of the ride, the meter and the score stay put.
		Assert.Equal (speed, Main.speed);
		Assert.Equal (0, Main.score);

		// The ride ends when the collider is back on, within 400 frames; one more frame returns
		// Floor to 2.
		Until (() => Hero.GetComponent<BoxCollider2D> ().enabled, 400);
		Do ("frames 1");
		Assert.Equal (2f, Tagged<ParallaxScript> ("Floor").speed);

		Spawn (s => s.wall, -2f);
		Do ("touch Player Wall");
		Assert.InRange (speed - Main.speed, 5f, 19f);
	}

	[Fact]
	public void WavesComeSceneryScrollsCarsDriftBulletsStopAndSpritesHideOnLosing () {
		Begin ("", true);
		GameObject obstacle = Obstacle ();
		Assert.NotNull (obstacle);
		float x = obstacle.transform.position.x;
		Do ("frames 30");
		// 30 frames of 1/60 s at 2 units a second, the constant Run gives most scenery, move the
		// obstacle 1 unit left, checked to 2 decimals.
		Assert.Equal (x - 1f, obstacle.transform.position.x, 2);

		GameObject car = Spawn (s => s.car, -5f);
		Do ("frames 30");
		// 0.59–1.01 right in 30 frames is about 1.2–2 units a second.
		Assert.InRange (car.transform.position.x, -5f + 0.59f, -5f + 1.01f);

		Spawn (s => s.turret.GetComponent<GunScript> ().bullet, 0f);
		Spawn (s => s.wall, 0f);
		Do ("touch Bullet Wall");
		Assert.Null (GameObject.FindGameObjectWithTag ("Bullet"));

		Do ("touch Player Laser", "frames 1");
		Assert.False (Tagged<SpriteRenderer> ("Zone").enabled);
	}

	[Fact]
	public void TurretFiresEvery125FramesWhileTheHeroIsNear () {
		Begin ("", true);
		GameObject turret = Spawn (s => s.turret, 2f);
		// The turret fires in its first frame; there is still one bullet after 124 frames and two
		// after 127, so the next shot falls in frames 125 to 127.
		Do ("frames 1");
		Assert.Single (GameObject.FindGameObjectsWithTag ("Bullet"));
		Assert.Equal ("shoot", turret.GetComponent<AudioSource> ().played.name);
		Assert.True (turret.GetComponent<Animator> ().enabled);
		Do ("frames 123");
		Assert.Single (GameObject.FindGameObjectsWithTag ("Bullet"));
		Do ("frames 3");
		Assert.Equal (2, GameObject.FindGameObjectsWithTag ("Bullet").Length);
	}

	[Fact]
	public void LaserClosesInUnderSixty () {
		Begin ("", true);
		Do (Minus, Minus);
		// Two Minus presses take 75 below 60, and then the laser moves right over 60 frames.
		Assert.True (Main.speed < 60f);
		Vector3 laser = Tagged<Transform> ("Laser").position;
		Do ("frames 60");
		Assert.True (Tagged<Transform> ("Laser").position.x > laser.x);
	}

	[Fact]
	public void MarkersInTheZoneRaiseOrLowerTheMeterOnAClick () {
		Begin ("", true);
		Do (Tap);
		float speed = Main.speed;
		Do ("touch Point Zone", Tap, "frames 1");
		// Once a marker has touched the zone, a tap moves the meter 5–9 its way, removes the
		// marker and leaves a Plus or Minus clone.
		Assert.InRange (Main.speed - speed, 5f, 9f);
		Assert.Null (GameObject.FindGameObjectWithTag ("Point"));
		Assert.NotNull (Named ("Plus(Clone)"));

		speed = Main.speed;
		Do ("touch PointBlue Zone", Tap, "frames 1");
		Assert.InRange (speed - Main.speed, 5f, 9f);
		Assert.NotNull (Named ("Minus(Clone)"));
	}
}
