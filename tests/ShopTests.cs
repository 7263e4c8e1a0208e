/*
 * Drives the Shop scene through Play's helpers and checks the results via scene objects, particle
 * colours and PlayerPrefs values under the project key. Each test starts with Load("Shop"), which
 * clears saved values. It then issues click and wait commands in order and asserts after them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>
/// The Shop scene.
/// </summary>
public class ShopTests
{
	/// <summary>
	/// Requires both preview particle systems to share one start colour, so each colour check
	/// covers both.
	/// </summary>
	private static Color Preview()
	{
		Color inside = Get<ParticleSystem>("PreviewInside").main.startColor.color;
		Assert.Equal(inside, Get<ParticleSystem>("PreviewTornado").main.startColor.color);
		return inside;
	}

	/// <summary>
	/// Requires Boosters to be interactable exactly when no UnlockAd object exists, then reports
	/// whether the ad is shown.
	/// </summary>
	private static bool Locked()
	{
		Assert.NotEqual(Get<Button>("Boosters").interactable, GameObject.Find("UnlockAd") != null);
		return GameObject.Find("UnlockAd") != null;
	}

	[Fact]
	public void ColoursWrapAndLockedOnesOfferTheAd()
	{
		Load("Shop");
		Assert.False(Locked());
		// After a fresh load, colour 0 is already saved as unlocked.
		Assert.Equal(1, PlayerPrefs.GetInt(Key("0")));
		Assert.Equal(new Color(1f, 0.5568f, 0f), Preview());

		Do("click Right");
		Assert.True(Locked());
		Assert.Equal(Color.red, Preview());

		// Two Lefts from red land on green, and one Right from green returns to the first colour,
		// so the list wraps both ways.
		Do("click Left", "click Left");
		Assert.Equal(Color.green, Preview());
		Do("click Right");
		Assert.Equal(new Color(1f, 0.5568f, 0f), Preview());
	}

	[Fact]
	public void AdUnlocksTheShownColour()
	{
		Load("Shop");
		Do("click Right", "click UnlockAd");
		Assert.False(Locked());
		// Unlocking saves 1 under the shown colour's index key.
		Assert.Equal(1, PlayerPrefs.GetInt(Key("1")));
	}

	[Fact]
	public void BoostersAddSavedLevelBoosts()
	{
		Load("Shop");
		Do("click Boosters");
		Assert.Null(GameObject.Find("ShopPanel"));
		Do("click Buster");
		Assert.Equal(1, PlayerPrefs.GetInt(Key("LvlBoost")));

		Do("click Plus", "click Yes");
		Assert.Equal(2, PlayerPrefs.GetInt(Key("LvlBoost")));
		Assert.Null(GameObject.Find("PlusLifePanel"));
		// No closes the panel and leaves the saved boost count at 2.
		Do("click Plus", "click No");
		Assert.Null(GameObject.Find("PlusLifePanel"));
		Assert.Equal(2, PlayerPrefs.GetInt(Key("LvlBoost")));

		Do("click BoostersBack");
		Assert.NotNull(GameObject.Find("ShopPanel"));
		Assert.Null(GameObject.Find("BoostersPanel"));
	}

	[Fact]
	public void PlayConnectsAndTheRoundUsesTheColour()
	{
		Load("Shop");
		Do("click Right", "click Play");
		Assert.Null(GameObject.Find("ShopPanel"));
		Assert.NotNull(GameObject.Find("ConnectingServer"));

		Do("wait 4");
		PlayerController player = GameManager.singleton.playerController;
		Assert.Equal(Color.red, player.GetComponent<ParticleSystem>().main.startColor.color);
		Assert.Equal(Color.red, player.transform.Find("TornadoBorders 1").GetComponent<ParticleSystem>().main.startColor.color);
		Assert.Equal(Color.red, player.transform.Find("Ground").GetComponent<ParticleSystem>().main.startColor.color);
	}

	[Fact]
	public void StartWithLevelStartsTheNextRoundAtLevel3Once()
	{
		Load("Shop");
		Do("click StartWithLevel");
		// Waits up to 200 steps of 0.02 for GameManager to exist.
		for (int i = 0; i < 200 && !GameManager.singleton; i++)
		{
			Do("wait 0.02");
		}
		PlayerController player = GameManager.singleton.playerController;
		Assert.Equal(3, player.lvl);
		// The expected scale is 1.5 cubed, 3.375, checked to three decimal places.
		Assert.Equal(1.5f * 1.5f * 1.5f, player.transform.localScale.x, 3);

		SceneManager.LoadScene("Game");
		Do("wait 0.02");
		// Reloading Game gives level 1, so the boost covers only one round.
		Assert.Equal(1, GameManager.singleton.playerController.lvl);
	}

	[Fact]
	public void MenuGoesBack()
	{
		Load("Shop");
		Do("click Menu");
		Assert.NotNull(GameObject.Find("StartMenu"));
	}
}
