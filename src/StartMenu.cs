/*
 * Wires the main menu buttons. Start loads the Shop scene, two buttons open the URLs held in the
 * privacyPolicy and moreGames fields, and a settings button and a close button show and hide the
 * panel referenced by privacyPolicyPanel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StartMenu : MonoBehaviour
{
	public Button startButton;

	public Button privacyPolicyButton;

	public Button moreGamesButton;

	public Button settingsButton;

	public InputField playerNameField;

	public ConnectingServer connecting;

	public GameObject privacyPolicyPanel;

	public Button closePrivacyPolicy;

	public string privacyPolicy;

	public string moreGames;

	private void Start()
	{
		startButton.onClick.AddListener(StartButton);
		privacyPolicyButton.onClick.AddListener(delegate
		{
			Application.OpenURL(privacyPolicy);
		});
		moreGamesButton.onClick.AddListener(MoreGames);
		// The settings button opens the same panel object that closePrivacyPolicy hides.
		settingsButton.onClick.AddListener(OpenSettingsPanel);
		closePrivacyPolicy.onClick.AddListener(ClosePrivacyPolicy);
	}

	private void ClosePrivacyPolicy()
	{
		if (privacyPolicyPanel.activeInHierarchy)
		{
			privacyPolicyPanel.SetActive(false);
		}
	}

	private void StartButton()
	{
		// Loads by scene name, so a scene called Shop must be in the build.
		SceneManager.LoadScene("Shop");
	}

	private void OpenSettingsPanel()
	{
		if (!privacyPolicyPanel.activeInHierarchy)
		{
			privacyPolicyPanel.SetActive(true);
		}
	}

	private void MoreGames()
	{
		Application.OpenURL(moreGames);
	}
}
