/*
 * The No button hides the panel. The Yes button plays a rewarded video and, on reward, adds one
 * saved level boost through ShopPanel.singleton before hiding.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlusLifePanel : MonoBehaviour
{
	public Button yesButton;

	public Button NoButton;

	private void Start()
	{
		NoButton.onClick.AddListener(delegate
		{
			gameObject.SetActive(false);
		});
		yesButton.onClick.AddListener(delegate
		{
			AdsManager.ShowRewardedVideoWithoutConfirmation(delegate
			{
				ShopPanel.singleton.AddLvlBoost++;
				gameObject.SetActive(false);
			});
		});
	}
}
