/*
 * Plays the Game scene and checks its rules: movement, swallowing props, levels, duels, death and
 * revival, the round timer, the end ranking and leaderboard, indicators and name labels. Every
 * test starts with Load, either directly or through Duel. It then advances time and input with Do
 * commands such as "wait 0.5" or "click Name", and reads results through Get and
 * GameManager.singleton.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>
/// The Game scene: the round, and the rules it rests on.
/// </summary>
public class GameTests
{
	/// <summary>
	/// Tests park tornadoes and props here, 200 units down -z, so that only what a test places
	/// nearby can meet them.
	/// </summary>
	private static readonly Vector3 away = new Vector3(0f, 0f, -200f);

	private static PlayerController Player => GameManager.singleton.playerController;

	private static EnemyTornadoController Enemy(int number) => Get<EnemyTornadoController>("Enemy" + number);

	/// <summary>
	/// Playing needs the tornado's own particle system and those of its TornadoBorders 1 and Ground
	/// children all to play; a missing child makes this throw.
	/// </summary>
	private static bool Playing(Stats tornado) => tornado.GetComponent<ParticleSystem>().isPlaying
		&& tornado.transform.Find("TornadoBorders 1").GetComponent<ParticleSystem>().isPlaying
		&& tornado.transform.Find("Ground").GetComponent<ParticleSystem>().isPlaying;

	/// <summary>The player alone, far from the props, with the rival on the same spot.</summary>
	private static EnemyTornadoController Duel(int playerLvl, int enemyLvl)
	{
		Load("Game");
		Player.transform.position = away;
		Player.lvl = playerLvl;
		Enemy(1).transform.position = away;
		Enemy(1).lvl = enemyLvl;
		return Enemy(1);
	}

	[Fact]
	public void RoundStartsOnOneSpawnPointWithDistinctNames()
	{
		Load("Game");
		Vector3 spawn = Player.transform.position;
		Assert.Contains(GameManager.singleton.spawnPoints, s => s.position.Equals(spawn));
		Assert.All(GameManager.singleton.playersOnScene, t => Assert.Equal(spawn, t.transform.position));
		// Names are read only after a short wait. The three rivals' names must differ, and each
		// must come from GameManager.names.
		Do("wait 0.2");
		List<string> names = new[] { 1, 2, 3 }.Select(i => Enemy(i).playerName).ToList();
		Assert.Equal(3, names.Distinct().Count());
		Assert.All(names, n => Assert.Contains(n, GameManager.singleton.names));
		Assert.Equal("Player", Get<TextMesh>("PlayerLabel").text);
	}

	[Fact]
	public void PlayerMovesWhileTheScreenIsHeldAndTheCameraFollows()
	{
		Load("Game");
		Vector3 start = Player.transform.position;
		Do("keys 0 1", "wait 1");
		Assert.Equal(start, Player.transform.position);

		// Keys alone moved nothing. With the screen held and Vertical at 1, one second must carry
		// the player more than 4 units along +z.
		Do("touch 100 100", "wait 1");
		Assert.True(Player.transform.position.z - start.z > 4f);
		// With the keys back at zero, only the drag, 160 pixels right of the touch, can push the
		// player along +x.
		Do("release", "keys 0 0", "touch 540 300", "drag 700 300", "wait 1");
		Assert.True(Player.transform.position.x - start.x > 3f);
		CameraController follow = Camera.main.GetComponent<CameraController>();
		Assert.Equal(Player.transform.position + follow.offset, Camera.main.transform.position);
	}

	[Fact]
	public void SwallowedPropsRiseShrinkAndScore()
	{
		Load("Game");
		Player.transform.position = away;
		EnemyDestroyer prop = Get<EnemyDestroyer>("Prop1");
		EnemyDestroyer higher = Get<EnemyDestroyer>("Prop3");
		// Both props sit 3 units from the player, on either side; only Prop1 is taken in.
		prop.transform.position = away + new Vector3(3f, 0f, 0f);
		higher.transform.position = away - new Vector3(3f, 0f, 0f);
		Do("wait 0.5");
		Assert.True(prop.isAround);
		Assert.Equal(Player.GetChildPropsTransform(), prop.transform.parent);
		Do("wait 0.5");
		Assert.True(prop.transform.position.y > 0f && prop.transform.localScale.x < 1f);
		Do("wait 1");
		Assert.True(prop == null);
		Assert.False(higher.isAround);
		// Prop1 scores 2, and level 1 needs 30, so the score bar fills to 2/30 while the level
		// stays 1.
		Assert.Equal(2f, Player.Score);
		Assert.Equal(1, Player.countItems);
		Assert.Equal(2f / 30f, Get<Image>("ScoreBar").fillAmount);
		Assert.Equal("1", Get<Text>("LevelText").text);
	}

	[Fact]
	public void LevelUpGrowsTheTornadoAndPullsTheCameraBack()
	{
		Load("Game");
		CameraController follow = Camera.main.GetComponent<CameraController>();
		Vector3 offset = follow.offset;
		// Reaching the 30 that level 1 needs gives level 2 and clears the score. The scale becomes
		// 1.5 and both speeds gain 1.5, over 3.5 and 5. The camera offset's y and z are multiplied
		// by multiplyCoef.
		Player.Score = 30f;
		Assert.Equal(2, Player.lvl);
		Assert.Equal(0f, Player.Score);
		Assert.Equal(1.5f, Player.transform.localScale.x);
		Assert.Equal(3.5f + 1.5f, Player.agent.speed);
		Assert.Equal(5f + 1.5f, Player.GetComponent<PlayerMove>().speed);
		Assert.Equal(offset.y * follow.multiplyCoef, follow.offset.y);
		Assert.Equal(offset.z * follow.multiplyCoef, follow.offset.z);
	}

	[Fact]
	public void LevelsNeedTenTimesMoreAndStopAt4()
	{
		Load("Game");
		Player.Score = 29f;
		Assert.Equal(1, Player.lvl);
		foreach (float needed in new[] { 30f, 300f, 3000f })
		{
			// Each level needs ten times the last: 30, 300 and 3000 take level 1 up to 4. At level
			// 4, even 30000 neither levels up nor clears the score.
			Player.Score = needed;
		}
		Assert.Equal(4, Player.lvl);
		Player.Score = 30000f;
		Assert.Equal(4, Player.lvl);
		Assert.Equal(30000f, Player.Score);
	}

	[Fact]
	public void PropLevelIsClampedAndScoresByLevel()
	{
		Load("Game");
		Dictionary<float, EnemyDestroyer> props = new[] { 6f, 4f, 3f, 2f, 1f, 1.5f }
			.ToDictionary(lvl => lvl, lvl => new GameObject("Test").AddComponent<EnemyDestroyer>());
		foreach (KeyValuePair<float, EnemyDestroyer> p in props)
		{
			p.Value.lvl = p.Key;
		}
		// After one short wait, levels 6 and 4 are cut to 3 and the rest are kept. scoreAdd comes
		// out 4, 3 and 2 for levels 3, 2 and 1, but 5 for level 1.5.
		Do("wait 0.02");
		Assert.Equal(new[] { 3f, 3f, 3f, 2f, 1f, 1.5f }, props.Values.Select(p => p.lvl));
		Assert.Equal(new[] { 4f, 4f, 4f, 3f, 2f, 5f }, props.Values.Select(p => p.scoreAdd));
		Assert.All(props.Values, p => Assert.NotNull(p.GetComponent<BoxCollider>()));
	}

	[Fact]
	public void EnemiesTakeAColourAndChasePropsTheyMaySwallow()
	{
		Load("Game");
		Color[] colours = { Color.red, Color.yellow, Color.blue, Color.black, Color.green };
		EnemyTornadoController enemy = Enemy(1);
		Assert.Contains(enemy.GetComponent<ParticleSystem>().main.startColor.color, colours);
		Assert.Equal(enemy.GetComponent<ParticleSystem>().main.startColor.color, enemy.transform.Find("Ground").GetComponent<ParticleSystem>().main.startColor.color);

		EnemyDestroyer prop = Get<EnemyDestroyer>("Prop37");
		enemy.SetTarget(prop.transform);
		float distance = Vector3.Distance(enemy.transform.position, prop.transform.position);
		// One second of chasing Prop37 must close the gap by more than 3 units.
		Do("wait 1");
		Assert.True(Vector3.Distance(enemy.transform.position, prop.transform.position) < distance - 3f);

		// Once a prop is marked as around, the rival drops it as its target within half a second.
		// Prop40 is dropped too, without being marked.
		prop.isAround = true;
		Do("wait 0.5");
		Assert.NotEqual(prop.transform, enemy.target);
		enemy.SetTarget(Get<Transform>("Prop40"));
		Do("wait 0.5");
		Assert.NotEqual(Get<Transform>("Prop40"), enemy.target);
	}

	[Fact]
	public void HigherTornadoBeatsARivalThatRevivesLater()
	{
		EnemyTornadoController enemy = Duel(2, 1);
		// At level 2 against 1, the rival falls within 0.6 seconds. Its particles stop, its label
		// hides, the player's kill count becomes 1, and 10 is added to the score.
		Do("wait 0.6");
		Assert.True(enemy.isDead);
		Assert.False(Playing(enemy));
		Assert.False(enemy.playerNameText.gameObject.activeSelf);
		Assert.Equal(1, Player.GetDieCount());
		Assert.Equal(10f, Player.Score);
		Assert.Equal(LocalizationBase.GetTranslate("DieCount") + "1", Get<Text>("KillsText").text);

		Do("wait 5");
		Assert.False(enemy.isDead);
		Assert.True(Playing(enemy));
		Assert.True(enemy.playerNameText.gameObject.activeSelf);
	}

	[Fact]
	public void EqualLevelsNeverBeatAndLevel4GainsNoScore()
	{
		EnemyTornadoController enemy = Duel(1, 1);
		Do("wait 0.6");
		Assert.False(enemy.isDead || Player.isDead);

		// At level 4 the player still beats the level 1 rival but gains no score.
		Player.lvl = 4;
		enemy.transform.position = away;
		Do("wait 0.6");
		Assert.True(enemy.isDead);
		Assert.Equal(0f, Player.Score);
	}

	[Fact]
	public void BeatenPlayerComesBackWholeAfterTheAdOrTheCountdown()
	{
		foreach (bool watchAd in new[] { true, false })
		{
			EnemyTornadoController enemy = Duel(1, 2);
			Player.deathTimer = 10f;
			Do("wait 0.6");
			// Lowering the rival to level 1 after the player falls makes the levels equal, and
			// equal levels never beat. The revived player is therefore not beaten again on the
			// same spot.
			enemy.lvl = 1;
			Assert.True(Player.isDead);
			Assert.False(Playing(Player));
			Image fill = Get<Image>("LoseFill");
			float before = fill.fillAmount;
			string seconds = Get<TextMesh>("DeathTimer").text;
			Do("wait 1");
			Assert.True(fill.fillAmount < before);
			Assert.Equal(int.Parse(seconds) - 1, int.Parse(Get<TextMesh>("DeathTimer").text));

			Do(watchAd ? "click ReviveAd" : "wait 5");
			Assert.False(Player.isDead);
			Assert.True(Playing(Player));
			Assert.True(Player.playerNameText.gameObject.activeSelf);
			Assert.Null(GameObject.Find("DeathTimer"));
			Assert.Null(GameObject.Find("LoseCircle"));
		}
	}

	[Fact]
	public void RoundEndsAtZeroWithRankingAndLeaderboard()
	{
		Load("Game", delegate
		{
			// This saved level of 2, not the 3 items, is the score the leaderboard gets for
			// Player.
			PlayerPrefs.SetInt(Key("PlayerLvl"), 2);
		});
		Do("wait 1");
		Assert.Matches("^0:5[0-9]$", Get<Text>("TimerText").text);
		int[] items = { 3, 5, 7, 1 };
		Stats[] tornadoes = { Player, Enemy(1), Enemy(2), Enemy(3) };
		for (int i = 0; i < 4; i++)
		{
			tornadoes[i].countItems = items[i];
		}
		GameManager.singleton.timerMinuts = 0f;
		GameManager.singleton.timerSeconds = 0.01f;
		Do("wait 0.2");

		Assert.True(GameManager.singleton.levelComplite);
		Assert.Equal(1, PlayerPrefs.GetInt(Key("GameCount")));
		Assert.Equal(Enemy(1).transform, Enemy(1).target);
		// Ranks go by items, highest first: 7, then 5, then the player's 3.
		Assert.Equal("1. " + Enemy(2).playerName + " 7", Get<Text>("Rank1").text);
		Assert.Equal("2. " + Enemy(1).playerName + " 5", Get<Text>("Rank2").text);
		Assert.Equal("3. Player 3", Get<Text>("Rank3").text);
		List<dreamloLeaderBoard.Score> board = GameManager.singleton.dl.ToListHighToLow();
		Assert.Contains(board, e => e.playerName == "Player" && e.score == 2);
		// The stub board is static and keeps entries from earlier tests. Rows therefore exist only
		// for as many of the first five entries as it holds.
		for (int i = 0; i < 5; i++)
		{
			GameObject row = GameObject.Find("Row" + (i + 1));
			Assert.Equal(i < board.Count, row != null);
			if (row)
			{
				Assert.Equal(board[i].playerName, Get<Text>("Row" + (i + 1) + "Name").text);
				Assert.Equal(board[i].score.ToString(), Get<Text>("Row" + (i + 1) + "Score").text);
			}
		}

		Do("click CompliteMenu");
		Assert.NotNull(GameObject.Find("StartMenu"));
	}

	[Fact]
	public void TimerBorrowsAMinute()
	{
		Load("Game");
		GameManager.singleton.timerMinuts = 2f;
		GameManager.singleton.timerSeconds = 0f;
		// From 2:00, a 0.04 second wait moves the minutes to 1 and shows 1:58.
		Do("wait 0.04");
		Assert.Equal(1f, GameManager.singleton.timerMinuts);
		Assert.Equal("1:58", Get<Text>("TimerText").text);
	}

	[Fact]
	public void IndicatorsMarkOnScreenTornadoesAndPointToOthers()
	{
		EnemyTornadoController enemy = Duel(1, 1);
		Indicator indicator = enemy.GetComponent<Indicator>();
		Do("wait 0.04");
		Assert.Equal(Camera.main.WorldToScreenPoint(enemy.transform.position), indicator.OnScreenSprite.transform.position);
		Assert.False(indicator.OffScreenSprite.enabled);

		enemy.transform.position = away + new Vector3(60f, 0f, 0f);
		Do("wait 0.02");
		Assert.True(indicator.OffScreenSprite.enabled);
		// Sixty units to the side, the arrow is pinned 10 pixels in from the right edge, at x
		// 1070, and points right.
		Assert.Equal(Screen.width - 10f, indicator.OffScreenSprite.transform.position.x);
		Assert.True((indicator.OffScreenSprite.transform.rotation * new Vector3(1f, 0f, 0f)).x > 0.9f);
		Assert.False(indicator.OnScreenSprite.enabled);

		// Behind the camera and to its right: the arrow stays on screen.
		Transform camera = Camera.main.transform;
		enemy.transform.position = camera.position + camera.rotation * new Vector3(12f, 0f, -20f);
		Do("wait 0.02");
		float x = indicator.OffScreenSprite.transform.position.x;
		Assert.True(x > 0f && x < Screen.width);
	}

	[Fact]
	public void NameLabelsFollowTheirTornado()
	{
		Load("Game");
		Player.transform.position = away;
		Do("wait 0.02");
		Transform label = Get<Transform>("PlayerLabel");
		// Just after the jump the label is still over 100 units away. Two seconds later it rests
		// within 0.1 of a point 4 units above the tornado.
		Assert.True(Vector3.Distance(label.position, away) > 100f);
		Do("wait 2");
		Assert.True(Vector3.Distance(label.position, away + new Vector3(0f, 4f, 0f)) < 0.1f);
	}

	[Fact]
	public void DestroyEnemyDestroysItsPropsCreditedToIt()
	{
		EnemyTornadoController enemy = Duel(1, 1);
		Player.transform.position = Vector3.zero;
		EnemyDestroyer[] props = { Get<EnemyDestroyer>("Prop37"), Get<EnemyDestroyer>("Prop38") };
		foreach (EnemyDestroyer prop in props)
		{
			prop.transform.position = away + new Vector3(3f, 0f, 0f);
		}
		for (int i = 0; i < 40 && !props.All(p => p.isAround); i++)
		{
			Do("wait 0.02");
		}
		// Destroying the rival also destroys the props it held, yet still credits them to it: 2
		// items for 4 points.
		GameManager.singleton.DestroyEnemy(enemy);
		Do("wait 0.02");
		Assert.All(props, p => Assert.True(p == null));
		Assert.Equal(2, enemy.countItems);
		Assert.Equal(4f, enemy.Score);
		Assert.False(enemy.gameObject.activeSelf);
	}
}
