/*
 * Loads the player's name, level and game counters from PlayerPrefs, keyed with the project
 * prefix, and shows them on a progress bar and labels. Each property setter saves its value as it
 * assigns it. Start reads the backing fields directly, so loading writes nothing back except when
 * the game target is raised.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour
{
	private string playerName;

	public StartMenu startMenu;

	public Button testB;

	private int maxGameCount;

	public Image bar;

	public Text barText;

	public Text playerLvlText;

	private int gameCount;

	private int playerLvl;

	/// <summary>
	/// Assigning through this property or the ones below saves the value immediately. Assigning the
	/// private field only changes memory.
	/// </summary>
	public int MaxGameCount
	{
		get
		{
			return maxGameCount;
		}
		set
		{
			maxGameCount = value;
			PlayerPrefs.SetInt(SaveManager.GetKeyProject() + "maxGameCount", maxGameCount);
		}
	}

	public string PlayerName
	{
		get
		{
			return playerName;
		}
		set
		{
			playerName = value;
			PlayerPrefs.SetString(SaveManager.GetKeyProject() + "PlayerNamer", playerName);
		}
	}

	public int GameCount
	{
		get
		{
			return gameCount;
		}
		set
		{
			gameCount = value;
			PlayerPrefs.SetInt(SaveManager.GetKeyProject() + "GameCount", gameCount);
		}
	}

	public int PlayerLvl
	{
		get
		{
			return playerLvl;
		}
		set
		{
			playerLvl = value;
			PlayerPrefs.SetInt(SaveManager.GetKeyProject() + "PlayerLvl", playerLvl);
		}
	}

	/// <summary>
	/// Meant to be wired to an input field's event. It saves whatever text the field holds,
	/// including an empty string.
	/// </summary>
	public void ChangeName(InputField _inputField)
	{
		PlayerName = _inputField.text;
	}

	private void Start()
	{
		playerName = PlayerPrefs.GetString(SaveManager.GetKeyProject() + "PlayerNamer", "Player");
		startMenu.playerNameField.text = ((PlayerName != "Player") ? PlayerName : "Player");
		playerLvl = PlayerPrefs.GetInt(SaveManager.GetKeyProject() + "PlayerLvl", 1);
		gameCount = PlayerPrefs.GetInt(SaveManager.GetKeyProject() + "GameCount", 0);
		maxGameCount = PlayerPrefs.GetInt(SaveManager.GetKeyProject() + "maxGameCount", 50);
		// Once the saved count reaches the target, the target grows by 100 and is saved. For
		// example, 50 games against a target of 50 makes the target 150.
		if (gameCount >= maxGameCount)
		{
			MaxGameCount += 100;
		}

		testB.onClick.AddListener(delegate
		{
			AdsManager.ShowRewardedVideoWithoutConfirmation(delegate
			{
				print("f");
			});
		});
		BarUpdate();
	}

	private void BarUpdate()
	{
		// Zero games gives an empty bar. Otherwise the fill is the ratio, so 25 games of 50 fills
		// half the bar.
		bar.fillAmount = ((GameCount == 0) ? 0f : ((float)GameCount / MaxGameCount));
		barText.text = GameCount + "/" + MaxGameCount;
		playerLvlText.text = PlayerLvl.ToString();
	}
}
