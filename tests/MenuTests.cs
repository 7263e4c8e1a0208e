/*
 * Checks the Menu scene: the saved name, level and games-played bar it shows, saving a typed name
 * and carrying it into a round, the buttons that open panels and links, and the test ad's printed
 * output.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>
/// The Menu scene.
/// </summary>
public class MenuTests
{
	[Fact]
	public void ShowsTheSavedNameGamesPlayedAndLevel()
	{
		Load("Menu");
		Assert.Equal("Player", Get<InputField>("NameField").text);
		Assert.Equal("0/50", Get<Text>("BarText").text);
		Assert.Equal(0f, Get<Image>("Bar").fillAmount);

		Load("Menu", delegate
		{
			PlayerPrefs.SetString(Key("PlayerNamer"), "Bob");
			PlayerPrefs.SetInt(Key("PlayerLvl"), 3);
			PlayerPrefs.SetInt(Key("GameCount"), 50);
		});
		Assert.Equal("Bob", Get<InputField>("NameField").text);
		// Saved level 3 with 50 games gives a goal of 150, and the default level's goal is 50;
		// both match 50 games per level. The goal is also saved as maxGameCount.
		Assert.Equal("50/150", Get<Text>("BarText").text);
		Assert.Equal(50f / 150f, Get<Image>("Bar").fillAmount);
		Assert.Equal("3", Get<Text>("LevelText").text);
		Assert.Equal(150, PlayerPrefs.GetInt(Key("maxGameCount")));
	}

	[Fact]
	public void TypedNameIsSavedAndUsedInTheRound()
	{
		Load("Menu");
		Do("type NameField Alice");
		Assert.Equal("Alice", PlayerPrefs.GetString(Key("PlayerNamer")));

		// After Start and Play, four seconds pass before the Game scene's label and leaderboard
		// are checked.
		Do("click Start", "click Play", "wait 4");
		Assert.Equal("Alice", Get<TextMesh>("PlayerLabel").text);
		GameManager.singleton.timerMinuts = 0f;
		GameManager.singleton.timerSeconds = 0.01f;
		Do("wait 0.04");
		Assert.Contains(GameManager.singleton.dl.ToListHighToLow(), e => e.playerName == "Alice");
	}

	[Fact]
	public void StartOpensTheShop()
	{
		Load("Menu");
		Do("click Start");
		Assert.NotNull(GameObject.Find("Shop"));
		Assert.Null(GameObject.Find("StartMenu"));
	}

	[Fact]
	public void LinksOpenAndSettingsOpensThePrivacyPanel()
	{
		Load("Menu");
		Assert.Contains("open URL https://example.com/privacy-policy", Printed("click PrivacyPolicy"));
		Assert.Contains("open URL https://example.com/more-games", Printed("click MoreGames"));
		Do("click Settings");
		Assert.NotNull(GameObject.Find("PrivacyPanel"));
		Do("click ClosePrivacy");
		Assert.Null(GameObject.Find("PrivacyPanel"));
	}

	[Fact]
	public void TestAdPrintsF()
	{
		Load("Menu");
		Assert.Contains("f" + System.Environment.NewLine, Printed("click TestAd"));
	}
}
