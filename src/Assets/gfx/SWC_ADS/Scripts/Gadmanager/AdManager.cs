	using System;
	using GoogleMobileAds.Api;
	using UnityEngine;

	public class AdManager : MonoBehaviour
	{
		private static AdManager _instance = null;

		public static AdManager instance
		{
			get
			{
				if(_instance == null)
				{
					GameObject go = new GameObject("AdManager");
					_instance = go.AddComponent<AdManager>();
				}
					
				return _instance;
			}
		}

		public enum AdType
		{
			None,
			TaskSuccess,
			ThirdTaskSuccess,
			TwoConsecutiveFails,
			TourhamentStart,
			TournamentGameOver
		}

		public enum ManagerState
		{
			Idle,		// Waiting for events from outside to request ads.
			LoadingAd,	// Started loading, waiting for it to complete.
			AdLoaded,	// Successfully loaded asset. Waiting for outside request to play it.
			PlayingAd,	// Playing/Showing the ad picture.
			AdPlayed,	// Done playing ad. Optionally : Notify the outside world.
			Cleanup,	// Cleanup the current ad and enter Idle.
		}

		const bool AdsDisabled					= false;
		const string AppId_Android				= "YOUR_ADMOB_ANDROID_APP_ID"; // optional
		const string AppId_iOS					= "YOUR_ADMOB_IOS_APP_ID"; // optional
		const string AdUnitTest_Interstitial_Android	= "ca-app-pub-3940256099942544/1033173712"; // test app interstitial
		const string AdUnitTest_Interstitial_iOS		= "ca-app-pub-3940256099942544/4411468910"; // test app interstitial
		const string AdUnit_TaskSuccess_Android 		= "YOUR_AD_UNIT_TASK_SUCCESS_ANDROID"; // "InterstitialMenuItemB"
		const string AdUnit_ThirdTaskSuccess_Android 	= "YOUR_AD_UNIT_THIRD_TASK_SUCCESS_ANDROID"; // "InterstitialMenuThird"
		const string AdUnit_TwoConsecutiveFails_Android	= "YOUR_AD_UNIT_TWO_CONSECUTIVE_FAILS_ANDROID"; // "InterstitialTwoTaskFails"
		const string AdUnit_TourhamentStart_Android 	= "YOUR_AD_UNIT_TOURNAMENT_START_ANDROID"; // "InterstitialTouhramentMenuStart"
		const string AdUnit_TournamentGameOver_Android 	= "YOUR_AD_UNIT_TOURNAMENT_GAME_OVER_ANDROID"; // "InterstitialTouhramentMenuGameover"
		const string AdUnit_TaskSuccess_iOS 			= "YOUR_AD_UNIT_TASK_SUCCESS_IOS"; // "InterstitialMenuItemB"
		const string AdUnit_ThirdTaskSuccess_iOS 		= "YOUR_AD_UNIT_THIRD_TASK_SUCCESS_IOS"; // "InterstitialMenuThird"
		const string AdUnit_TwoConsecutiveFails_iOS		= "YOUR_AD_UNIT_TWO_CONSECUTIVE_FAILS_IOS"; // "InterstitialTwoTaskFails"
		const string AdUnit_TourhamentStart_iOS 		= "YOUR_AD_UNIT_TOURNAMENT_START_IOS"; // "InterstitialTouhramentMenuStart"
		const string AdUnit_TournamentGameOver_iOS 		= "YOUR_AD_UNIT_TOURNAMENT_GAME_OVER_IOS"; // "InterstitialTouhramentMenuGameover"
		const float MaxAdTimeSeconds 					= 10;

		bool useTestAds;
		string adunit_TaskSuccess;
		string adunit_ThirdTaskSuccess;
		string adunit_TwoConsecutiveFails;
		string adunit_TourhamentStart;
		string adunit_TournamentGameOver;

		InterstitialAd interstitialAd;	// Contains instance of the currently loaded (or loading) add. Handles events in the callback.
		AdType requstedAdType = AdType.None;
		bool requestPlayAd;
		bool isPlayingAdDone;
		bool isLoadingAdFailed;
		float timeStampTaskLoadStart;	// For measurement/debug
		float timeStampPlayAdStart;		// Pause on play, supervise max play time.

		ManagerState state = ManagerState.Cleanup;
		public ManagerState State { get { return state; } }
		public bool IsAdLoaded { get { return state == ManagerState.AdLoaded; } }
		public bool IsLoadingOrPlayingAd { get { return state != ManagerState.Idle; } }

		// === Unity Lifecycle ===
		void Awake()
		{
			DontDestroyOnLoad(gameObject);

#if UNITY_IOS
			adunit_TaskSuccess			= AdUnit_TaskSuccess_iOS;
			adunit_ThirdTaskSuccess 	= AdUnit_ThirdTaskSuccess_iOS;
			adunit_TwoConsecutiveFails 	= AdUnit_TwoConsecutiveFails_iOS;
			adunit_TourhamentStart 		= AdUnit_TourhamentStart_iOS;
			adunit_TournamentGameOver 	= AdUnit_TournamentGameOver_iOS;
#else
			adunit_TaskSuccess			= AdUnit_TaskSuccess_Android;
			adunit_ThirdTaskSuccess 	= AdUnit_ThirdTaskSuccess_Android;
			adunit_TwoConsecutiveFails 	= AdUnit_TwoConsecutiveFails_Android;
			adunit_TourhamentStart 		= AdUnit_TourhamentStart_Android;
			adunit_TournamentGameOver 	= AdUnit_TournamentGameOver_Android;
#endif
		}

		void Start()
		{
#if UNITY_IOS
			string appId = AppId_iOS;
#else
			string appId = AppId_Android;
#endif
			if(appId != null)
			{
				Debug.Log("Initializing Google Mobile Ads plugin, appId: " + appId);
				MobileAds.Initialize(appId);
			}

			Enter_Idle ();
		}

		void Update ()
		{
			ManagerState oldState = state;
			state = StateTransition ();
			if (state != oldState)
			{
				Debug.Log ("AdManager: changed state: " + state.ToString ());
				switch (state)
				{
				case ManagerState.Idle:			Enter_Idle ();			break;
				case ManagerState.LoadingAd:	Enter_LoadingAd ();		break;
				case ManagerState.AdLoaded:		Enter_AdLoaded ();		break;
				case ManagerState.PlayingAd:	Enter_PlayingAd ();		break;
				case ManagerState.AdPlayed:		Enter_AdPlayed ();		break;
				case ManagerState.Cleanup:		Enter_Cleanup ();		break;
				default:						Debug.LogError ("AdManager: Case not handled: " + state.ToString ()); break;
				}
			}
		}

		// === External Sender Interface ===
		public void RequestAd(AdType adType)
		{
			requstedAdType = adType;

			switch (adType)
			{
				case AdType.TaskSuccess:			RequestInterstitialAd (adunit_TaskSuccess); break;
				case AdType.ThirdTaskSuccess:		RequestInterstitialAd (adunit_ThirdTaskSuccess); break;
				case AdType.TwoConsecutiveFails:	RequestInterstitialAd (adunit_TwoConsecutiveFails); break;
				case AdType.TourhamentStart:		RequestInterstitialAd (adunit_TourhamentStart); break;
				case AdType.TournamentGameOver:		RequestInterstitialAd (adunit_TournamentGameOver); break;
				case AdType.None:														break;			
				default:							Debug.LogError("AdManager: Case not handled: " + adType.ToString());break;
			}
		}

		public void PlayAdWhenLoaded ()
		{
			if(state == ManagerState.Idle || state == ManagerState.LoadingAd || state == ManagerState.AdLoaded )
			{
				Debug.Log("AdManager.PlayAdWhenLoaded() - will play next loaded add");
				requestPlayAd = true;
			}
		}

		//  === State Flow Control ===
		ManagerState StateTransition ()
		{
			switch (state)
			{
			case ManagerState.Idle:			if(requstedAdType != AdType.None) return ManagerState.LoadingAd; 	break;
			case ManagerState.LoadingAd:	if(interstitialAd == null || isLoadingAdFailed)	return ManagerState.Cleanup;
											if (interstitialAd.IsLoaded ()) return ManagerState.AdLoaded;	break;
			case ManagerState.AdLoaded:		if(interstitialAd == null)	return ManagerState.Cleanup;
											if (requestPlayAd) return ManagerState.PlayingAd;		break;
			case ManagerState.PlayingAd:	if (isPlayingAdDone) return ManagerState.AdPlayed;
											float elapsedTime = Time.realtimeSinceStartup - timeStampPlayAdStart;
											if (elapsedTime > MaxAdTimeSeconds) return ManagerState.Cleanup; 	break;
			case ManagerState.AdPlayed:		return ManagerState.Cleanup;
			case ManagerState.Cleanup:		return ManagerState.Idle;
			default:						Debug.LogError("AdManager: State not handled: " + state.ToString()); break;
			}
			return state;
		}

		// === State enter & leave handling ===
		void Enter_Idle ()
		{
		}

		void Enter_LoadingAd ()
		{
			timeStampTaskLoadStart = Time.realtimeSinceStartup;
		}

		void Enter_AdLoaded ()
		{
			float adLoadTime = Time.realtimeSinceStartup - timeStampTaskLoadStart;
			Debug.Log ("AdManager.Enter_AdLoaded() load time: " + adLoadTime.ToString ("F2"));
		}

		void Enter_PlayingAd ()
		{
			requestPlayAd = false;
			timeStampPlayAdStart = Time.realtimeSinceStartup;
			ShowInterstitialAd ();
		}

		void Enter_AdPlayed ()
		{
			requstedAdType = AdType.None;
		}

		void Enter_Cleanup ()
		{
			CleanupInterstitalAd ();
			isPlayingAdDone = false;
			isLoadingAdFailed = false;
			requestPlayAd = false;
			requstedAdType = AdType.None;
		}

		// === Task Handler & UI ===
		void RequestInterstitialAd (string adUnitId)
		{
			Debug.Log("AdManager.RequestInterstitialAd() " + adUnitId);

			adUnitId = GetAdUnitId (adUnitId);
			if (state != ManagerState.PlayingAd)	// a previous ad still loading or loaded goes with its handlers; a playing one closes through them
				CleanupInterstitalAd ();
			interstitialAd = new InterstitialAd (adUnitId);

			AdRequest request = new AdRequest.Builder ().Build ();
			interstitialAd.LoadAd (request);

			// Register event handlers
			interstitialAd.OnAdLoaded += HandleOnAdLoaded;
			interstitialAd.OnAdFailedToLoad += HandleOnAdFailedToLoad;
			interstitialAd.OnAdOpening += HandleOnAdOpened;
			interstitialAd.OnAdClosed += HandleOnAdClosed;
			interstitialAd.OnAdLeavingApplication += HandleOnAdLeavingApplication;
		}
		
		string GetAdUnitId (string adUnitId)
		{	if (useTestAds)
			{	Debug.Log("AdManager: Requesting interstitial test add to load.");
#if UNITY_IOS
				adUnitId = AdUnitTest_Interstitial_iOS;
#else
				adUnitId = AdUnitTest_Interstitial_Android;
#endif
			}
			return adUnitId;
		}

		void RequestPlayLoadedAd ()
		{	if (state == ManagerState.AdLoaded)
				requestPlayAd = true;
		}

		bool ShowInterstitialAd ()
		{
			if (interstitialAd == null)
			{	Debug.LogWarning ("AdManager - Cannot show ad, ad instance is null.");
				return false;	}
			if (!interstitialAd.IsLoaded ())
			{	Debug.LogWarning ("AdManager - Cannot show ad, it isn't loaded yet");
				return false;	}

			Debug.Log ("AdManager - about to show interstitial ad");
			interstitialAd.Show ();
			return true;
		}

			// not used because we would need to dispatch the pause to centralized systems, like dispatch event plz
		void PauseGame ()
		{	Debug.Log ("AdManager - pausing game while Ad is played.");
			Time.timeScale = 0;
			timeStampPlayAdStart = Time.realtimeSinceStartup;
		}

			// not used because we would need to dispatch the pause to centralized systems, like dispatch event plz
		void ResumeGame ()
		{	Debug.Log("AdManager - unpausing game");
			Time.timeScale = 1;
		}

		// === Ad Event callback handlers ===
		public void HandleOnAdFailedToLoad (object sender, AdFailedToLoadEventArgs args)
		{	Debug.Log("AdManager: HandleFailedToReceiveAd event received with message: " + args.Message);
			isLoadingAdFailed = true;	} 	// network error, loading failed, used adid, no fill, internal error

		public void HandleOnAdClosed (object sender, System.EventArgs args)
		{	Debug.Log("AdManager: HandleAdClosed event received");
			isPlayingAdDone = true;	}

		public void HandleOnAdLeavingApplication (object sender, System.EventArgs args)
		{	Debug.Log("AdManager: HandleAdLeavingApplication event received");	}

		public void HandleOnAdOpened (object sender, System.EventArgs args)
		{	Debug.Log("AdManager: HandleAdOpened event received");	}

		public void HandleOnAdLoaded (object sender, System.EventArgs args)
		{	Debug.Log("AdManager: HandleAdLoaded event received");	}

		void CleanupInterstitalAd ()
		{
			if (interstitialAd == null) return;

			interstitialAd.OnAdLoaded -= HandleOnAdLoaded;
			interstitialAd.OnAdFailedToLoad -= HandleOnAdFailedToLoad;
			interstitialAd.OnAdOpening -= HandleOnAdOpened;
			interstitialAd.OnAdClosed -= HandleOnAdClosed;
			interstitialAd.OnAdLeavingApplication -= HandleOnAdLeavingApplication;

			interstitialAd.Destroy ();
			interstitialAd = null;
		}
	}
