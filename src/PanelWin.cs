/*
 * Fills the die-count label with a translated prefix followed by the player controller's die
 * count.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelWin : MonoBehaviour
{
	public Button menuButton;

	public Text dieCountText;

	private void UpdateDieCountText()
	{
		dieCountText.text = LocalizationBase.GetTranslate("DieCount") + GameManager.singleton.playerController.GetDieCount();
	}
}
