using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the host's part: makes in code the prefabs and the level that the scene would hold. No
/// object has art.
/// </summary>
public static class Level {

	public static CameraFollow Camera;
	public static Generation Generation;
	public static Score Score;

	static GameObject cube, cubeGrass, cubeFlower, cubeRock, collectable, collectableText, speedUpText, sky;

	/// <summary>Makes the prefabs outside the level, then loads the level for the first frame.</summary>
	public static void Start(int seed) {
		Random.InitState(seed);
		cube = Tile("Cube");
		cubeGrass = Tile("CubeGrass");
		cubeFlower = Tile("CubeFlower");
		cubeRock = Tile("CubeRock");

		collectable = new GameObject("Collectable") { tag = "PickUp" };
		collectable.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		collectable.AddComponent<Collider>().isTrigger = true;
		collectable.AddComponent<Collectable>().speed = 5;
		collectable.AddComponent<ParticleSystem>();
		collectable.AddComponent<MeshRenderer>();

		collectableText = new GameObject("CollectableText");
		collectableText.AddComponent<CollectableText>();
		speedUpText = new GameObject("SpeedUpText");
		speedUpText.AddComponent<CollectableText>();
		sky = new GameObject("Sky");
		Engine.Load(Build);
	}

	static GameObject Tile(string name) {
		GameObject tile = new GameObject(name) { tag = "Terrain" };
		tile.AddComponent<Collider>();
		tile.AddComponent<Destroy>();
		return tile;
	}

	static Text Text(string name, string text) {
		Text label = new GameObject(name).AddComponent<Text>();
		label.text = text;
		return label;
	}

	/// <summary>The level, built anew on each load.</summary>
	static void Build() {
		// Stands on the start platform's middle tile; its box holds the start of its own ray, one
		// unit up.
		GameObject player = new GameObject("Player") { tag = "Player" };
		player.transform.position = new Vector3(0, 2.5f, 0);
		player.transform.localScale = new Vector3(1, 3, 1);
		player.AddComponent<Rigidbody>().isKinematic = true;
		player.AddComponent<Collider>();
		player.AddComponent<Animator>();
		player.AddComponent<ParticleSystem>();
		player.AddComponent<SkinnedMeshRenderer>();
		GameObject gameOver = new GameObject("GameOverText");
		gameOver.AddComponent<Animator>();
		MoveAnimation move = player.AddComponent<MoveAnimation>();
		move.CollectableText = collectableText;
		move.SpeedUpText = speedUpText;
		move.GameOverText = gameOver;

		// With this offset the intro ends at camGamePosition, which is the player plus the offset.
		Camera = new GameObject("Camera") { tag = "MainCamera" }.AddComponent<CameraFollow>();
		Camera.Player = player;
		Camera.offset = new Vector3(-8, 11.5f, -10);
		Camera.TTPText = Text("TTPText", "Tap to play");

		Generation = new GameObject("Generation").AddComponent<Generation>();
		Generation.Cube = cube;
		Generation.CubeGrass = cubeGrass;
		Generation.CubeFlower = cubeFlower;
		Generation.CubeRock = cubeRock;
		Generation.Collectable = collectable;
		Generation.Sky = sky;
		Generation.Player = player;
		Generation.platformsize = 5;
		Generation.firstmapCreate = 10;
		Generation.straightChance = 5;
		Generation.collectableChance = 10;
		Generation.rockorgrassChance = 10;
		Generation.createDistance = 10;
		Generation.AdmobBannerGoogle = "banner";
		Generation.AdmobBannerIos = "banner";

		Score = new GameObject("Score").AddComponent<Score>();
		Score.gameObject.AddComponent<AudioSource>();
		Score.gameoveraudio = new AudioClip { name = "GameOver" };
		Score.text = Text("ScoreText", "");
		Score.gameOverText = gameOver.AddComponent<Text>();
		Score.gameOverScoreText = Text("GameOverScoreText", "");
		Score.gameOverHighScoreText = Text("GameOverHighScoreText", "");
		Score.Player = player;
		Score.restart = new GameObject("RestartButton").AddComponent<Button>();
		Score.restart.gameObject.AddComponent<Restart>();
		Score.AdmobInterGoogle = "interstitial";
		Score.AdmobInterIos = "interstitial";
	}
}
