/*
 * Builds the Menu, Shop and Game scenes in code. Register stores, for each scene name, a delegate
 * that prints "scene NAME" and runs that scene's builder. SceneManager calls the delegate inside
 * Engine.Build, whose building flag keeps AddComponent from waking behaviours until the whole
 * scene exists. Each builder creates objects with Make or UI and fills the references that scripts
 * read, so their Awake and Start find them set. Objects deactivated during the build stay asleep
 * until SetActive(true) wakes them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The Menu, Shop and Game scenes, built in code as the Unity scenes would hold them: objects
/// named and tagged, with the project's components and their Inspector fields set.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The Game scene shares these points: the player starts at the first, enemy i at point i - 1
	/// (so Enemy1 shares the player's point), and 36 props ring them.
	/// </summary>
	private static readonly Vector3[] spawnPoints = { new Vector3(0f, 0f, 0f), new Vector3(40f, 0f, 30f), new Vector3(-35f, 0f, 25f) };

	public static void Register()
	{
		// foreach declares name and build afresh on each pass, so every delegate prints and builds
		// its own scene.
		foreach ((string name, Action build) in new (string, Action)[] { ("Menu", Menu), ("Shop", Shop), ("Game", Game) })
		{
			SceneManager.scenes[name] = delegate
			{
				Console.WriteLine("scene " + name);
				build();
			};
		}
	}

	/// <summary>
	/// The constructor uses components only to choose a RectTransform over a plain Transform; other
	/// types passed here add nothing.
	/// </summary>
	private static GameObject Make(string name, Transform parent, params Type[] components)
	{
		GameObject gameObject = new GameObject(name, components);
		gameObject.transform.SetParent(parent);
		// SetParent keeps the world position, so zeroing localPosition afterwards puts the new
		// object at its parent's origin.
		gameObject.transform.localPosition = Vector3.zero;
		return gameObject;
	}

	private static T UI<T>(string name, Transform parent) where T : Component, new()
	{
		return Make(name, parent, typeof(RectTransform)).AddComponent<T>();
	}

	private static void Menu()
	{
		// This is the root of the Menu's UI; activating it at the end of the build wakes
		// everything beneath it.
		Transform canvas = Make("Canvas", null, typeof(RectTransform)).transform;
		StartMenu start = UI<StartMenu>("StartMenu", canvas);
		start.startButton = UI<Button>("Start", canvas);
		start.privacyPolicyButton = UI<Button>("PrivacyPolicy", canvas);
		start.moreGamesButton = UI<Button>("MoreGames", canvas);
		start.settingsButton = UI<Button>("Settings", canvas);
		start.playerNameField = UI<InputField>("NameField", canvas);
		start.privacyPolicyPanel = Make("PrivacyPanel", canvas, typeof(RectTransform));
		start.closePrivacyPolicy = UI<Button>("ClosePrivacy", start.privacyPolicyPanel.transform);
		// The panel is hidden, so GameObject.Find, which skips inactive objects, cannot reach
		// ClosePrivacy until the panel is shown.
		start.privacyPolicyPanel.SetActive(false);
		start.privacyPolicy = "https://example.com/privacy-policy";
		start.moreGames = "https://example.com/more-games";
		MenuManager menu = UI<MenuManager>("MenuManager", canvas);
		menu.startMenu = start;
		menu.testB = UI<Button>("TestAd", canvas);
		menu.bar = UI<Image>("Bar", canvas);
		menu.barText = UI<Text>("BarText", canvas);
		menu.playerLvlText = UI<Text>("LevelText", canvas);
		// Finishing an edit of the name field renames the player through MenuManager.
		start.playerNameField.onEndEdit.AddListener(delegate
		{
			menu.ChangeName(start.playerNameField);
		});
	}

	private static void Shop()
	{
		Transform canvas = Make("Canvas", null, typeof(RectTransform)).transform;
		ShopPanel shop = UI<ShopPanel>("Shop", canvas);
		shop.shopPanel = Make("ShopPanel", canvas, typeof(RectTransform));
		Transform panel = shop.shopPanel.transform;
		shop.leftButton = UI<Button>("Left", panel);
		shop.rightButton = UI<Button>("Right", panel);
		shop.buttonAds = UI<Button>("UnlockAd", panel);
		shop.goBustersButton = UI<Button>("Boosters", panel);
		shop.startWithLvl = UI<Button>("StartWithLevel", panel);
		shop.playButton = UI<Button>("Play", panel);
		shop.menuButton = UI<Button>("Menu", panel);
		shop.bustersPanel = Make("BoostersPanel", canvas, typeof(RectTransform));
		shop.busterButton = UI<Button>("Buster", shop.bustersPanel.transform);
		shop.plusQuest = UI<Button>("Plus", shop.bustersPanel.transform);
		shop.bustersMenuButton = UI<Button>("BoostersBack", shop.bustersPanel.transform);
		PlusLifePanel plus = UI<PlusLifePanel>("PlusLifePanel", canvas);
		plus.yesButton = UI<Button>("Yes", plus.transform);
		plus.NoButton = UI<Button>("No", plus.transform);
		shop.plusPanelQuest = plus.gameObject;
		shop.connecting = UI<ConnectingServer>("ConnectingServer", canvas);
		// These objects are deactivated while building, so Awake and OnEnable of their components
		// wait until SetActive(true).
		shop.bustersPanel.SetActive(false);
		plus.gameObject.SetActive(false);
		shop.connecting.gameObject.SetActive(false);
		shop.tornadoColors = new List<Color> { new Color(1f, 0.5568f, 0f), Color.red, Color.blue, Color.green };
		shop.outsideParticle = Make("PreviewTornado", null).AddComponent<ParticleSystem>();
		shop.insideParticle = Make("PreviewInside", shop.outsideParticle.transform).AddComponent<ParticleSystem>();
	}

	private static void Game()
	{
		Transform canvas = Make("Canvas", null, typeof(RectTransform)).transform;
		UIManager ui = UI<UIManager>("UIManager", canvas);
		ui.scoreBar = UI<Image>("ScoreBar", canvas);
		ui.lvlText = UI<Text>("LevelText", canvas);
		ui.dieCountText = UI<Text>("KillsText", canvas);
		ui.timerText = UI<Text>("TimerText", canvas);
		Image joystick = UI<Image>("Joystick", canvas);
		// Size and position are in screen pixels; the joystick sits where "touch 540 300" points.
		joystick.rectTransform.sizeDelta = new Vector2(300f, 300f);
		joystick.transform.position = new Vector3(540f, 300f);
		joystick.gameObject.AddComponent<JoysticController>().ImgBg = joystick;
		LoseCircle lose = UI<LoseCircle>("LoseCircle", canvas);
		lose.circle = UI<Image>("LoseFill", lose.transform);
		lose.adsButton = UI<Button>("ReviveAd", lose.transform);
		lose.adsTime = lose.timeToAdsRestart = 5f;
		ui.panelDeath = lose;
		ComplitePanel complete = UI<ComplitePanel>("ComplitePanel", canvas);
		complete.menuButton = UI<Button>("CompliteMenu", complete.transform);
		complete.rows = new List<Text>();
		// The loop makes five RowControls (Row1 to Row5, _index 0 to 4) but only four rank texts,
		// so ComplitePanel.SetLeader writes at most four ranks.
		for (int i = 1; i <= 5; i++)
		{
			if (i <= 4)
			{
				complete.rows.Add(UI<Text>("Rank" + i, complete.transform));
			}
			RowControl row = UI<RowControl>("Row" + i, complete.transform);
			row._index = i - 1;
			row._namePlayer = UI<Text>("Row" + i + "Name", row.transform);
			row._scorePlayer = UI<Text>("Row" + i + "Score", row.transform);
		}
		ui.complitePanel = complete.gameObject;
		// Both end panels stay asleep until UIManager shows them.
		lose.gameObject.SetActive(false);
		complete.gameObject.SetActive(false);

		PlayerController player = Tornado<PlayerController>("Player", "Player", spawnPoints[0]);
		player.gameObject.AddComponent<PlayerMove>();
		// The death timer floats 5 units above the player and starts hidden.
		player.dieTextTimer = Make("DeathTimer", player.transform).AddComponent<TextMesh>();
		player.dieTextTimer.transform.localPosition = new Vector3(0f, 5f, 0f);
		player.dieTextTimer.gameObject.SetActive(false);
		for (int i = 1; i <= 3; i++)
		{
			EnemyTornadoController enemy = Tornado<EnemyTornadoController>("Enemy" + i, "Enemy", spawnPoints[i - 1]);
			enemy.timeToRessurect = 5f;
			// Each enemy gets an on-screen marker and an off-screen arrow on the canvas.
			Indicator indicator = enemy.gameObject.AddComponent<Indicator>();
			indicator.OnScreenSprite = UI<Image>("Enemy" + i + "Marker", canvas);
			indicator.OffScreenSprite = UI<Image>("Enemy" + i + "Arrow", canvas);
		}

		GameManager manager = Make("GameManager", null).AddComponent<GameManager>();
		manager.dl = manager.gameObject.AddComponent<dreamloLeaderBoard>();
		manager.playerController = player;
		manager.outsideTornado = player.GetComponent<ParticleSystem>();
		// These are found by the child names that Tornado gives; a different name makes Find
		// return null and GetComponent throw.
		manager.insideTornado = player.transform.Find("TornadoBorders 1").GetComponent<ParticleSystem>();
		manager.groundTornado = player.transform.Find("Ground").GetComponent<ParticleSystem>();
		manager.timerMinuts = 1f;
		manager.spawnPoints = new List<Transform>();
		foreach (Vector3 point in spawnPoints)
		{
			Transform spawn = Make("Spawn" + (manager.spawnPoints.Count + 1), null).transform;
			spawn.position = point;
			manager.spawnPoints.Add(spawn);
		}

		GameObject camera = Make("Main Camera", null);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		// The camera is tilted 50 degrees about x, and CameraController keeps it at (0, 14, -12)
		// from the player.
		camera.transform.eulerAngles = new Vector3(50f, 0f, 0f);
		CameraController follow = camera.AddComponent<CameraController>();
		follow.target = player.transform;
		follow.offset = new Vector3(0f, 14f, -12f);

		// Twelve props around each spawn point (levels 1, 1, 2, 3 in turn), and twelve far out.
		for (int i = 0; i < 48; i++)
		{
			GameObject prop = Make("Prop" + (i + 1), null);
			prop.tag = "Prop";
			// Each prop turns 30 degrees, so twelve props close a circle, with the radius cycling
			// 4, 7, 10. For example, i = 13 lands at spawn point 1 (40, 0, 30) plus (6.06, 0,
			// 3.5).
			float angle = i * MathF.PI / 6f;
			float radius = 4f + i % 3 * 3f;
			// i / 12 picks the spawn point for the first 36 props; props 37 to 48 stand in a row
			// from x = -55 to 55 at z = 70.
			prop.transform.position = i < 36 ? spawnPoints[i / 12] + new Vector3(radius * MathF.Cos(angle), 0f, radius * MathF.Sin(angle))
				: new Vector3(-55f + (i - 36) * 10f, 0f, 70f);
			// For example, i = 14 gives 14 % 4 = 2, which is level 2.
			prop.AddComponent<EnemyDestroyer>().lvl = i % 4 < 2 ? 1 : i % 4;
		}
	}

	/// <summary>
	/// A tornado: its particle systems, "ChildProps" for what it swallows, a NavMeshAgent, a collider
	/// and a name label that follows it.
	/// </summary>
	private static T Tornado<T>(string name, string tag, Vector3 position) where T : Stats, new()
	{
		GameObject tornado = Make(name, null);
		tornado.tag = tag;
		tornado.transform.position = position;
		tornado.AddComponent<ParticleSystem>();
		// GameManager looks up these child names in the Game scene.
		Make("TornadoBorders 1", tornado.transform).AddComponent<ParticleSystem>();
		Make("Ground", tornado.transform).AddComponent<ParticleSystem>();
		Make("ChildProps", tornado.transform);
		tornado.AddComponent<NavMeshAgent>();
		// Only the player gets a CharacterController; enemies get a BoxCollider.
		if (tag == "Player")
		{
			tornado.AddComponent<CharacterController>();
		}
		else
		{
			tornado.AddComponent<BoxCollider>();
		}
		T stats = tornado.AddComponent<T>();
		// The label is a root object, not a child, so it takes none of the tornado's rotation or
		// scale; PlayerNameDraw gets the tornado as its target.
		stats.playerNameText = Make(name + "Label", null).AddComponent<TextMesh>();
		PlayerNameDraw draw = stats.playerNameText.gameObject.AddComponent<PlayerNameDraw>();
		draw.target = tornado.transform;
		draw.offset = new Vector3(0f, 4f, 0f);
		draw.transform.position = position + draw.offset;
		return stats;
	}
}
