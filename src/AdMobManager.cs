/*
 * Manages AdMob banner, interstitial and rewarded-video ads through a single persistent instance.
 * Awake claims the static instance, copies the Android ad unit IDs into working fields and then
 * starts all three ad types. The interstitial requests a new ad after each close or failed load,
 * and the rewarded video does so after each failed load or playback start, so the Show methods
 * usually find an ad ready. When no rewarded video is loaded, the Show methods hand the request to
 * UnityAdsManager. A granted reward resets the star button through UiControl.
 */
using System;
using UnityEngine;

using GoogleMobileAds.Api;

public class AdMobManager : MonoBehaviour {

	/// <summary>
	/// Set by the first instance to reach Awake; later instances destroy themselves before any ad
	/// setup.
	/// </summary>
	public static AdMobManager Inst;

	public string AppId;

	[Header(" Android ")]
	public string ABannerId;
	public string AInterstitialId;

	public string ARewardId;
	
	[Header(" iOS ")]
	public string IBannerId;

	public string IInterstitialId;
	public string IRewardId;

	/// <summary>
	/// Working ad unit IDs, filled from the Android fields in Awake and read by every request
	/// method.
	/// </summary>
	private string interstitialID;

	private string rewardedVideoID;

	private string bannerId;

	private BannerView bannerView;
	internal RewardBasedVideoAd rewardVideo;

	internal RewardBasedVideoAd rewardVideoForContinue;

	internal InterstitialAd interstitial;

	void Awake() {
		if(Inst == null){
			Inst = this;
		}else{
			// Returning here keeps a duplicate from creating a second banner or adding more event
			// subscriptions.
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);
		// These IDs must be set before the calls below, which read them.
		interstitialID = AInterstitialId;
		rewardedVideoID = ARewardId;
		bannerId = ABannerId;
		ShowBanner();
		RequestInterstitial();
		RequestReward();
	}

	private void ShowBanner(){
	
		bannerView = new BannerView(bannerId, AdSize.SmartBanner, AdPosition.Bottom);

		AdRequest request = new AdRequest.Builder().Build();
		bannerView.LoadAd (request);
		bannerView.Show ();
	}
	/// <summary>
	/// Works only after Awake has run ShowBanner on the surviving instance; before that, bannerView
	/// is null.
	/// </summary>
	public void DestroyBanner(){
		bannerView.Destroy();
	}
	/// <summary>
	/// Creates a new InterstitialAd and subscribes its handlers once; later reloads reuse this
	/// object through RequestInterstitialAD.
	/// </summary>
	private void RequestInterstitial() {

		interstitial = new InterstitialAd(interstitialID);

		interstitial.OnAdLoaded += Interstitial_OnAdLoaded;
		interstitial.OnAdClosed += Interstitial_OnAdClosed;
		interstitial.OnAdOpening += Interstitial_OnAdOpening;
		interstitial.OnAdFailedToLoad += Interstitial_OnAdFailedToLoad;
		interstitial.OnAdLeavingApplication += Interstitial_OnAdLeavingApplication;

		RequestInterstitialAD ();

	}
	private void RequestReward() {

		// RewardBasedVideoAd.Instance is the Google Mobile Ads plugin's shared singleton, so the
		// handlers below attach to that one object.
		rewardVideo = RewardBasedVideoAd.Instance;
		// The continue video is the same shared object, already subscribed here.
		rewardVideoForContinue = rewardVideo;

		rewardVideo.OnAdLoaded += RewardVideo_OnAdLoaded;
		rewardVideo.OnAdStarted += RewardVideo_OnAdStarted;
		rewardVideo.OnAdRewarded += RewardVideo_OnAdRewarded;
		rewardVideo.OnAdOpening += RewardVideo_OnAdOpening;
		rewardVideo.OnAdFailedToLoad += RewardVideo_OnAdFailedToLoad;
		rewardVideo.OnAdLeavingApplication += RewardVideo_OnAdLeavingApplication;

		RequestRewardedVideo ();

	}
	private void RequestRewardForContinue(){

		rewardVideoForContinue = RewardBasedVideoAd.Instance;
		
		rewardVideoForContinue.OnAdLoaded += RewardVideo_OnAdLoaded;
		rewardVideoForContinue.OnAdStarted += RewardVideo_OnAdStarted;
		rewardVideoForContinue.OnAdRewarded += RewardVideo_OnAdRewarded;
		rewardVideoForContinue.OnAdOpening += RewardVideo_OnAdOpening;
		rewardVideoForContinue.OnAdFailedToLoad += RewardVideo_OnAdFailedToLoad;
		rewardVideoForContinue.OnAdLeavingApplication += RewardVideo_OnAdLeavingApplication;

		RequestRewardedVideoForContinue ();
	}
	internal void RequestInterstitialAD(){

		AdRequest request = new AdRequest.Builder().Build ();

		interstitial.LoadAd (request);

	}

	internal void RequestRewardedVideo(){

		AdRequest request = new AdRequest.Builder().Build ();

		rewardVideo.LoadAd (request, rewardedVideoID);

	}
	internal void RequestRewardedVideoForContinue(){
		
		AdRequest request = new AdRequest.Builder().Build ();
		
		rewardVideoForContinue.LoadAd (request, rewardedVideoID);
		
	}
	public void ShowFullScreenAd(){

		// If no interstitial has loaded yet, nothing is shown and no fallback runs.
		if (interstitial.IsLoaded()) {

			interstitial.Show();
		}

	}

	public void ShowVideo(){

		if (rewardVideo.IsLoaded()) {

			print ("Showing Video AD");
			rewardVideo.Show ();
		}
		else {
			print ("Video ads is not loaded yet.");
            // Falls back to Unity Ads when AdMob has no video ready.
            UnityAdsManager.Instance.ShowRewardedAd();
		}
	}
	public void ShowVideoForContinue(){
		
		// Tests rewardVideo, which RequestReward made the same object as rewardVideoForContinue.
		if (rewardVideo.IsLoaded()) {
			
			print ("Showing Video AD");
			
			rewardVideoForContinue.Show ();

		}
		else {

			print ("Video ads is not loaded yet.");
            UnityAdsManager.Instance.ShowRewardedAdForContinue();
		}
	}
	#region Reward Event Handler

	void RewardVideo_OnAdRewarded(object sender, Reward e){

		double amount = e.Amount;

		// The amount is only logged. The in-game reward comes from ResetStarButton.
		UiControl.inst.ResetStarButton ();
		
		print ("You have rewarded amount: " + amount);

	}
	void RewardVideo_OnAdRewardedContinue(object sender, Reward e){
		
		double amount = e.Amount;
		
		print ("You have rewarded amount: " + amount);
		
	}
	void Interstitial_OnAdLeavingApplication(object sender, EventArgs e){

		print ("Interstitial_OnAdLeavingApplication");
	}

	void Interstitial_OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e){
		print ("Interstitial_OnAdFailedToLoad");
		// Retries at once after every load failure.
		RequestInterstitialAD ();
	}

	void Interstitial_OnAdOpening(object sender, EventArgs e){

		print ("Interstitial_OnAdOpening");
	}

	void Interstitial_OnAdClosed(object sender, EventArgs e)
	{
		print ("Interstitial_OnAdClosed");

		// Loads the next interstitial as soon as this one closes.
		RequestInterstitialAD ();
	}
	void Interstitial_OnAdLoaded(object sender, EventArgs e)
	{
		
		print("Interstitial_OnAdLoaded");
		
	}

	void RewardVideo_OnAdLeavingApplication(object sender, EventArgs e){

		print ("RewardVideo_OnAdLeavingApplication");

	}

	void RewardVideo_OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e){

		print ("Reward Video is failed to load"+e.Message);

		RequestRewardedVideo ();
	}

	void RewardVideo_OnAdOpening(object sender, EventArgs e){

		print ("RewardVideo_OnAdOpening");
	}

	void RewardVideo_OnAdStarted(object sender, EventArgs e){

		print ("RewardVideo_OnAdStarted");
		// Requests the next video as soon as this one starts playing.
		RequestRewardedVideo ();
	}

	void RewardVideo_OnAdLoaded(object sender, EventArgs e){

		print ("RewardVideo_OnAdLoaded");
	}

	#endregion
}
