/*
 * Holds the Game scene's HUD references and writes player and timer values into them. The first
 * instance to wake becomes singleton, and each Update method reads GameManager.singleton when it
 * is called.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The round's screen: the player's score bar and level, kills, the round timer, the death panel
/// and the complete panel.
/// </summary>
public class UIManager : MonoBehaviour
{
	public static UIManager singleton;

	public Image scoreBar;

	public Text lvlText;

	public Text dieCountText;

	public Text timerText;

	public LoseCircle panelDeath;

	public GameObject complitePanel;

	private void Awake()
	{
		// A later instance leaves the first one in place.
		if (singleton == null)
		{
			singleton = this;
		}
	}

	public void UpdateScore()
	{
		PlayerController player = GameManager.singleton.playerController;
		scoreBar.fillAmount = player.Score / player.getNeedScore();
		lvlText.text = player.lvl.ToString();
	}

	public void UpdateDieCountText()
	{
		dieCountText.text = LocalizationBase.GetTranslate("DieCount") + GameManager.singleton.playerController.GetDieCount();
	}

	public void UpdateTimerText()
	{
		// Shows minutes, then whole seconds in two digits: 1 and 5.7 give "1:05".
		timerText.text = GameManager.singleton.timerMinuts + ":" + ((int)GameManager.singleton.timerSeconds).ToString("00");
	}

	public void ShowPanelDeath()
	{
		// The panel is activated first, so its components are awake and enabled before TimerStart
		// runs.
		panelDeath.gameObject.SetActive(true);
		panelDeath.TimerStart();
	}

	public void HidePanelDeath()
	{
		panelDeath.gameObject.SetActive(false);
	}

	public void ComplitePanelShow()
	{
		complitePanel.SetActive(true);
	}
}
