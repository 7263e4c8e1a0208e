using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Shown when the round ends: the tornadoes ranked by swallowed items, and a button back to the menu.
/// </summary>
public class ComplitePanel : MonoBehaviour
{
	public static ComplitePanel singleton;

	public List<Text> rows;

	public Button menuButton;

	private void Awake()
	{
		if (singleton == null)
		{
			singleton = this;
		}
	}

	private void Start()
	{
		menuButton.onClick.AddListener(delegate
		{
			SceneManager.LoadScene("Menu");
		});
	}

	/// <summary>
	/// Writes GameManager.playersOnScene in its order, which SetTableLeader has sorted by countItems.
	/// </summary>
	public void SetLeader()
	{
		List<Stats> players = GameManager.singleton.playersOnScene;
		for (int i = 0; i < rows.Count && i < players.Count; i++)
		{
			rows[i].text = (i + 1) + ". " + players[i].playerName + " " + players[i].countItems;
		}
	}
}
