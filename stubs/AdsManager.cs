// Stand-in for the ad service: no ad network is reached. Every rewarded ad is a test ad that plays
// to its end at once, and then its reward runs.
using System;

/// <summary>
/// Rewarded video ads.
/// </summary>
public static class AdsManager
{
	public static void ShowRewardedVideo(Action onReward, Action onClose, Action onFail, bool withConfirmation)
	{
		ShowRewardedVideoWithoutConfirmation(onReward);
	}

	public static void ShowRewardedVideoWithoutConfirmation(Action onReward)
	{
		Console.WriteLine("test ad played to its end");
		onReward();
	}

	/// <summary>No confirmation panel is shown here, so there is none to close.</summary>
	public static void CloseCurrentPanelQuestion()
	{
	}
}
