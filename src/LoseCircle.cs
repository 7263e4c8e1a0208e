/*
 * Runs a countdown drawn as a radial image fill. When the countdown runs out, or a rewarded video
 * started from the ads button finishes, it stops and calls the player controller's StopTimer,
 * which revives the player. TimerStart must be called first to arm it.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoseCircle : MonoBehaviour
{
	public Image circle;
	public Button adsButton;
	public float adsTime;
	public float timeToAdsRestart;
	private float curTimeToAdsRestart;

	private bool isTimer;

	private bool isShowAdsGameOver;

	private void Start()
	{
		adsButton.onClick.AddListener(delegate
		{
			AdsManager.ShowRewardedVideoWithoutConfirmation(AdsButton);
		});
	}

	private void Update()
	{
		if (isTimer)
		{
			curTimeToAdsRestart -= Time.deltaTime;
			// On expiry the fill is not updated that frame. Clearing isTimer makes Update idle
			// until TimerStart is called again.
			if (curTimeToAdsRestart <= 0f)
			{
				StopTimer();
				GameManager.singleton.playerController.StopTimer();
				return;
			}
			// The fraction starts at adsTime / timeToAdsRestart and falls toward 0. For example,
			// with both set to 5 it begins at a full circle and is half full after 2.5 seconds.
			circle.fillAmount = curTimeToAdsRestart / timeToAdsRestart;
		}
	}

	public void TimerStart()
	{
		StartTimer();
	}

	private void StartTimer()
	{
		curTimeToAdsRestart = adsTime;
		isTimer = true;
		isShowAdsGameOver = true;
	}

	private void StopTimer()
	{
		isTimer = false;
		isShowAdsGameOver = false;
	}

	private void AdsButton()
	{
		StopTimer();
		GameManager.singleton.playerController.StopTimer();
	}
}
