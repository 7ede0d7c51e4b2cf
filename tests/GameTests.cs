/*
 * Drives the example's level frame by frame through Engine.Frame, with taps and the restart
 * handlers, and checks what the game is expected to do: the camera intro, steering and scoring,
 * path growth, falling tiles, pickups, game over, restart and ads. Most tests begin with
 * Level.Start(2), so the fixed seed fixes the generated path, and Engine.Load resets time,
 * PlayerPrefs and queued actions. The helpers read the engine's shared static state, which is why
 * parallel runs are turned off. Printed captures console output to check sounds, particles and ad
 * events.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using GoogleMobileAds.Common;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's loop is one for the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test for each part of the game, each on the example's level with a fixed seed, driven as the example drives it.</summary>
public class GameTests {

	/// <summary>
	/// Read through Level.Score, which each level build replaces, so after a restart this names the
	/// new level's player.
	/// </summary>
	static GameObject Player => Level.Score.Player;
	static MoveAnimation Walker => Player.GetComponent<MoveAnimation>();

	static void Frames(int count) {
		for(int i = 0; i < count; i++) {
			Engine.Frame();
		}
	}

	/// <summary>
	/// Level.Start only queues the build, so this Frame builds the level and runs Awake and then
	/// Start on its new objects.
	/// </summary>
	static void Start() {
		Level.Start(2);
		Engine.Frame();
	}

	/// <summary>
	/// A tap starts the intro, then frames run until the camera sets camrotated; the cap of 1000
	/// bounds the loop if it never does.
	/// </summary>
	static void PastIntro() {
		Engine.Frame(true);
		for(int i = 0; i < 1000 && !Level.Camera.camrotated; i++) {
			Engine.Frame();
		}
	}

	// Walks +z off the start platform, then lets the run end.
	static void GameOver() {
		PastIntro();
		// The first tap after the intro starts the walk; 100 frames of 0.02 s give 2 s of game
		// time, within which the tests expect the run to end.
		Engine.Frame(true);
		Frames(100);
	}

	/// <summary>
	/// Only objects in the level count: prefabs that Level makes outside a build or frame never
	/// join Engine.objects.
	/// </summary>
	static List<GameObject> Named(string name) => Engine.objects.Where(obj => obj.name == name).ToList();

	// The lines printed while run runs, each with the time scale at which it was printed.
	static List<string> Printed(System.Action run) {
		TextWriter console = System.Console.Out;
		Lines lines = new Lines();
		System.Console.SetOut(lines);
		// The finally restores the console even when run throws, so a failed assertion doesn't
		// leave later output going into this list.
		try {
			run();
		}
		finally {
			System.Console.SetOut(console);
		}
		return lines.printed;
	}

	class Lines : TextWriter {
		public List<string> printed = new List<string>();
		public override Encoding Encoding => Encoding.UTF8;
		public override void WriteLine(string value) => printed.Add(value + " @" + Time.timeScale);
	}

	[Fact]
	public void CameraHoldsItsStartPoseThenIntroThenFollows() {
		Start();
		CameraFollow camera = Level.Camera;
		Frames(20);
		Assert.Equal(camera.camStartPosition, camera.transform.position);
		Assert.Equal("Tap to play", camera.TTPText.text);

		Engine.Frame(true);
		Assert.Equal("Loading...", camera.TTPText.text);
		Assert.NotEqual(camera.camStartPosition, camera.transform.position);
		PastIntro();
		Assert.Equal(camera.camGamePosition, camera.transform.position);
		// A destroyed component is removed from its object at the end of the frame, so
		// GetComponent then returns null.
		Assert.Null(camera.TTPText.GetComponent<Text>());

		Engine.Frame(true);
		Frames(10);
		Assert.NotEqual(camera.camGamePosition, camera.transform.position);
		Assert.Equal(Player.transform.position + camera.offset, camera.transform.position);
	}

	/// <summary>
	/// Taps during the intro must neither clear firstinput nor score; after it, each tap is
	/// expected to turn between forward and right and add one point.
	/// </summary>
	[Fact]
	public void TapsTurnBetweenForwardAndRightScoreAndSpeedUp() {
		Start();
		Engine.Frame(true);
		Engine.Frame(true);
		Assert.False(Walker.firstinput);
		Assert.Equal(0, Score.score);

		PastIntro();
		Vector3 start = Player.transform.position;
		Engine.Frame(true);
		Frames(10);
		Assert.Equal(Vector3.forward, Walker.currentPos);
		Assert.Equal(1, Score.score);
		Assert.Equal(start + new Vector3(0, 0, 1), Player.transform.position);

		// Setting the score just under a threshold checks the speed-up: reaching 15 is expected to
		// raise speed to 6 and spawn one SpeedUpText.
		Score.score = 14;
		Engine.Frame(true);
		Frames(5);
		Assert.Equal(Vector3.right, Walker.currentPos);
		Assert.Equal(15, Score.score);
		Assert.Equal(6, Walker.speed);
		Assert.Single(Named("SpeedUpText"));
		Assert.True(Player.transform.position.x > start.x);

		// One tap can pass several thresholds.
		Score.score = 39;
		// From 39 this tap makes 40; speed goes from 6 to 8 and two more SpeedUpText objects join,
		// three in all.
		Engine.Frame(true);
		Engine.Frame();
		Assert.Equal(8, Walker.speed);
		Assert.Equal(3, Named("SpeedUpText").Count);
	}

	[Fact]
	public void PathRunsFromThePlatformCornerAndGrowsAheadWithTheSky() {
		Start();
		Engine.Frame();
		List<Vector3> tiles = Engine.objects.Where(obj => obj.tag == "Terrain").Select(obj => obj.transform.position).ToList();
		// The 25 tiles with x and z both at most 2 are taken as the 5 by 5 platform; every other
		// Terrain tile must lie on the path.
		Assert.Equal(25, tiles.Count(tile => tile.x <= 2 && tile.z <= 2));

		Vector3 at = new Vector3(2, 2, 2);
		int steps = 0;
		// From the corner, each tile must have exactly one neighbour to the right or forward, and
		// that chain must reach lastCube; the steps bound stops the walk if the chain never does.
		for(; at != Level.Generation.lastCube && steps < tiles.Count; steps++) {
			bool right = tiles.Contains(at + Vector3.right), forward = tiles.Contains(at + Vector3.forward);
			Assert.True(right != forward);
			at += right ? Vector3.right : Vector3.forward;
		}
		Assert.Equal(tiles.Count - 25, steps);
		// Each pickup is expected to sit 1.5 above some tile.
		Assert.All(Named("Collectable"), pickup => Assert.Contains(pickup.transform.position - new Vector3(0, 1.5f, 0), tiles));

		Vector3 end = Level.Generation.lastCube;
		Assert.Equal(new Vector3(0, -1.3f, 0), Level.Generation.lastSky);
		// With createDistance 10, moving the player to the path's end should make the generator
		// add tiles more than 10 further in both x and z.
		Player.transform.position = new Vector3(end.x, 2.5f, end.z);
		Frames(20);
		Assert.True(Level.Generation.lastCube.x > end.x + 10 && Level.Generation.lastCube.z > end.z + 10);
		Player.transform.position = new Vector3(20, 2.5f, 0);
		Frames(2);
		Assert.Equal(new Vector3(140, -1.3f, 140), Level.Generation.lastSky);
		Assert.Equal(2, Named("Sky").Count);
	}

	[Fact]
	public void TilesBehindThePlayerFallAndGo() {
		Start();
		Engine.Frame();
		GameObject tile = Engine.objects.First(obj => obj.tag == "Terrain" && obj.transform.position == Level.Generation.lastCube);
		GameObject platform = Engine.objects.First(obj => obj.tag == "Terrain" && obj.transform.position == new Vector3(-2, 2, -2));
		// The tile is left 4 behind in x and z and is expected to fall and be destroyed, while the
		// distant platform corner stays at height 2.
		Player.transform.position = tile.transform.position + new Vector3(4, 0.5f, 4);
		Frames(10);
		Assert.True(tile.transform.position.y < 2);
		Frames(400);
		Assert.DoesNotContain(tile, Engine.objects);
		Assert.Contains(platform, Engine.objects);
		Assert.Equal(2, platform.transform.position.y);
	}

	[Fact]
	public void WalkingIntoAPickupScoresTwoWithARisingText() {
		Start();
		PastIntro();
		GameObject pickup = Named("Collectable")[0];
		Vector3 spin = pickup.transform.TransformDirection(Vector3.forward);
		// One below and one behind the pickup, so the first forward step puts the player's 1x3x1
		// box over it: y apart 1 is less than (3+0.5)/2 = 1.75. The player's Rigidbody makes it
		// the side that Step tests, and the pickup is the trigger.
		Player.transform.position = pickup.transform.position - new Vector3(0, 1, 1);
		List<string> printed = Printed(() => {
			Engine.Frame(true);
			Frames(10);
		});
		// One point for the tap plus two for the pickup.
		Assert.Equal(3, Score.score);
		Assert.Contains("Collectable plays its particles @1", printed);
		Assert.False(pickup.GetComponent<MeshRenderer>().enabled);
		Assert.NotEqual(spin, pickup.transform.TransformDirection(Vector3.forward));

		// Named skips the asset prefab, so this is the spawned text, which should rise and be
		// destroyed at height 8 or more.
		GameObject text = Assert.Single(Named("CollectableText"));
		float risen = text.transform.position.y;
		Frames(100);
		Assert.True(text.transform.position.y > risen);
		Frames(20);
		Assert.True(text.transform.position.y >= 8);
		Assert.DoesNotContain(text, Engine.objects);
	}

	[Fact]
	public void OffThePathTheRunEndsWithTheHighScore() {
		Start();
		PastIntro();
		Engine.Frame(true);
		// Stops one frame before timeoutofarea reaches TimeToRestart, so the next frame alone is
		// the one expected to end the run, and its output can be captured by itself.
		for(int i = 0; i < 100 && Walker.timeoutofarea < Level.Score.TimeToRestart - 1; i++) {
			Engine.Frame();
		}
		Assert.Equal("", Level.Score.gameOverText.text);
		Assert.False(Level.Score.restart.gameObject.activeInHierarchy);

		List<string> printed = Printed(() => Engine.Frame());
		Assert.Equal(new[] { "Score plays GameOver @1", "Player plays its particles @1" }, printed);
		Assert.Equal("GAME OVER", Level.Score.gameOverText.text);
		Assert.Equal("Score: 1", Level.Score.gameOverScoreText.text);
		Assert.Equal("Highscore: 1", Level.Score.gameOverHighScoreText.text);
		Assert.Equal("", Level.Score.text.text);
		Assert.Equal(1, PlayerPrefs.GetInt("HighScore"));
		Assert.True(Level.Score.restart.gameObject.activeInHierarchy);
		Assert.False(Player.GetComponent<SkinnedMeshRenderer>().enabled);

		// After game over the player should fall under gravity, then come to rest at or below 0
		// and print nothing more.
		float height = Player.transform.position.y;
		Frames(5);
		Assert.True(Player.transform.position.y < height);
		Frames(60);
		height = Player.transform.position.y;
		Frames(10);
		Assert.True(height <= 0);
		Assert.Equal(height, Player.transform.position.y);
		Assert.Empty(Printed(() => Frames(5)));

		// A tap after the end neither steers nor scores.
		Engine.Frame(true);
		Assert.Equal(1, Score.score);
	}

	[Fact]
	public void RestartShowsTheInterstitialAndBringsTheLevelBack() {
		Start();
		// GameOver's one tap adds 1, so the stored high score becomes 5.
		Score.score = 4;
		GameOver();
		Assert.Equal(5, PlayerPrefs.GetInt("HighScore"));

		Score ended = Level.Score;
		List<string> printed = Printed(() => {
			// The same order as the example's restart line: the interstitial's Opened prints while
			// timeScale is 0, the later events at 1, and the Frame rebuilds the level with a new
			// Score.
			ended.RestartGame();
			ended.restart.GetComponent<Restart>().ClickRestart();
			Engine.Frame();
		});
		Assert.Equal(new[] { "HandleInterstitialOpened event received @0", "HandleInterstitialClosing event received @1", "HandleInterstitialClosed event received @1" }, printed);
		Assert.NotSame(ended, Level.Score);
		Assert.Equal(0, Score.score);
		// Application.LoadLevel only sets reload, and only Engine.Load clears PlayerPrefs, so the
		// new Score still reads 5.
		Assert.Equal(5, Level.Score.highscore);
		Assert.Equal(new Vector3(0, 2.5f, 0), Player.transform.position);
		Assert.False(Level.Score.restart.gameObject.activeInHierarchy);

		// A worse run leaves the stored high score as it was.
		GameOver();
		Assert.Equal("Highscore: 5", Level.Score.gameOverHighScoreText.text);
		Assert.Equal(5, PlayerPrefs.GetInt("HighScore"));

		ended = Level.Score;
		// Made outside a frame, this object never joins the level; only its Restart call is being
		// tested.
		new GameObject("Restartscript").AddComponent<Restartscript>().Restart();
		Engine.Frame();
		Assert.NotSame(ended, Level.Score);
		Assert.Equal(0, Score.score);
	}

	[Fact]
	public void BannerLoadsThenItsOpeningPausesAndClosingResumesAndDestroysIt() {
		List<string> printed = Printed(() => {
			Start();
			// Ad loads queued during the build frame run through Engine.Later at the start of the
			// next frame, hence this second Frame.
			Engine.Frame();
		});
		Assert.Equal(new[] { "HandleAdLoaded event received. @1", "HandleInterstitialLoaded event received. @1" }, printed);

		// Reflection reaches the private banner and its client so the test can fire the banner's
		// events directly.
		object banner = typeof(Generation).GetField("bannerView", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Level.Generation);
		BlankAdClient client = (BlankAdClient)banner.GetType().GetField("client", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(banner);
		Assert.True(client.IsLoaded());
		((IAdListener)banner).FireAdOpened();
		// At timeScale 0, deltaTime is 0, so frames skip FixedUpdate and physics and the intro is
		// expected not to finish.
		Assert.Equal(0, Time.timeScale);
		PastIntro();
		Assert.False(Level.Camera.camrotated);
		((IAdListener)banner).FireAdClosing();
		Assert.Equal(1, Time.timeScale);
		// Closing is expected to resume time and destroy the banner, which clears the client's
		// loaded flag.
		Assert.False(client.IsLoaded());
	}

	[Fact]
	public void MoveIsPushedForwardByATapAndTakesPickups() {
		// Made outside a frame, this text is an asset left out of Engine.objects, so Named later
		// finds only a copy made during a frame.
		GameObject text = new GameObject("CollectableText");
		text.AddComponent<CollectableText>();
		Move move = null;
		GameObject pickup = null;
		Engine.Load(() => {
			GameObject body = new GameObject("Body");
			// Without gravity and not kinematic, Step moves the body only by its velocity, which
			// stays zero until Move changes it.
			body.AddComponent<Rigidbody>().useGravity = false;
			body.AddComponent<Collider>();
			move = body.AddComponent<Move>();
			move.speed = 500;
			move.CollectableText = text;
			pickup = new GameObject("PickUp") { tag = "PickUp" };
			pickup.transform.position = new Vector3(0, 0, 2);
			// The pickup has no Rigidbody, so Step tests the pair only from the body's side, and
			// it must be a trigger for Step to report the overlap.
			pickup.AddComponent<Collider>().isTrigger = true;
		});
		// Score.score is static and Engine.Load doesn't reset it.
		Score.score = 0;
		Frames(5);
		Assert.Equal(Vector3.zero, move.transform.position);

		Engine.Frame(true);
		Assert.Equal(Vector3.forward, move.currentPos);
		Assert.Equal(1, Score.score);
		Frames(10);
		Assert.True(move.transform.position.z > 0);
		Assert.True(pickup.activeInHierarchy);
		Frames(30);
		// Walking into the pickup is expected to deactivate it and add 2, for a total of 3.
		Assert.False(pickup.activeInHierarchy);
		Assert.Equal(3, Score.score);
		Assert.Single(Named("CollectableText"));
	}
}
