using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Scene singleton that shows Unity Ads rewarded videos, the fallback when AdMob has none loaded.
/// </summary>
public class UnityAdsManager : MonoBehaviour {

	public static UnityAdsManager Instance;

	public string gameId;
	public string rewardedPlacement = "rewardedVideo";

	void Awake() {
		Instance = this;
		Advertisement.Initialize(gameId);
	}

	/// <summary>
	/// Shows the video when it is ready; it gives no reward.
	/// </summary>
	public void ShowRewardedAd() {
		if (Advertisement.IsReady(rewardedPlacement)) {
			Advertisement.Show(rewardedPlacement);
		}
	}

	/// <summary>
	/// A video watched to the end continues the run.
	/// </summary>
	public void ShowRewardedAdForContinue() {
		if (Advertisement.IsReady(rewardedPlacement)) {
			Advertisement.Show(rewardedPlacement, new ShowOptions { resultCallback = HandleContinueResult });
		}
	}

	void HandleContinueResult(ShowResult result) {
		if (result == ShowResult.Finished) {
			UiControl.inst.RestartSave();
		}
	}
}
