using UnityEngine;
using UnityEngine.UI;
using System;
using Valrolix.InAppPurchase;

/* 
 * Manages button events of the UI.
 */
public class UIManager: Singleton<UIManager> {

	const int TIMES_TO_SHOW_INTERSTITIAL = 6;

    #region private fields
    [Header("Panels")]
    [SerializeField]
    private GameObject startPanel;
    [SerializeField]
    private GameObject inGamePanel;
    [SerializeField]
    private GameObject lotteryPanel;
    [SerializeField]
    private GameObject lotteryNotEnoughPanel;
    [SerializeField]
    private GameObject lotteryDoorsPanel;
    [SerializeField]
    private GameObject settingsPanel;
    [SerializeField]
    private GameObject pausePanel;
    [SerializeField]
    private GameObject gameOverPanel;
    [SerializeField]
    private GameObject onboardingPanel;
    [SerializeField]
    private CollectionManager shopWindow;
    [SerializeField]
    private ShopSetManager setWindow; 
    [SerializeField]
    private GameObject daylyTicketPanel;

    [SerializeField]
    private GameObject RateMyAppPanel;

    [SerializeField]
    private GameObject spinnerPanel;


    [SerializeField]
    [Header("Ingame Score UI")]
    private Text hudPointsLabel;
    [SerializeField]
    private Text hudCoinsLabel;
	[SerializeField]
	private Text hudTotalCoinsLabel;
    [SerializeField]
    private Text coinsToNextLabel;
    [SerializeField]
    [Header("Ingame Buttons")]
    private GameObject moreGamesButton;
    [SerializeField]
    private GameObject moreGamesButtonShadow;
    [SerializeField]
    private GameObject rateMyAppButton;
    [SerializeField]
    private GameObject rateMyAppButtonShadow;

    [SerializeField]
    [Header("GameOver UI")]
    private Text gameOverPointsLabel;
    [SerializeField]
    private Text gameOverBestPointsLabel;
    [SerializeField]
    private Text gameOverCoinsLabel;
    [SerializeField]
    private Text gameOverNewBest;
    [SerializeField]
    private GameObject gameOverVideoReward;
    [SerializeField]
    private GameObject gameOverVRParticles;
    [SerializeField]
    private TweenImageSprite shopButtonGameOver;
    [SerializeField]
    private GameObject EveryplayButton;
    [SerializeField]
    private GameObject shareButton;
    [SerializeField]
    private GameObject tapjoyBanner;
    [SerializeField]
    private GameObject newBannerGameOver;

    [Header("MainScreen UI")]
    [SerializeField]
    private TweenImageSprite shopButtonMain;
    [SerializeField]    
    private Animator gameCenterAnimator;
    [SerializeField]
    private ImageSpriteChanger socialbutton;
    [SerializeField]
    private GameObject socialbuttonGO;
    [SerializeField]
    private GameObject socialbuttonShadowGO;
    [SerializeField]
    private GameObject leaderboardbuttonGO;
    [SerializeField]
    private GameObject achievementsbuttonGO;
    [SerializeField]
    private GameObject newBannerMain;
    
    [SerializeField]
    [Header("Settings UI")]
    private ToggleSlider musicSlider;
    [SerializeField]
    private ToggleSlider sfxSlider;
    [SerializeField]
    private GameObject restorePurchaseButton;
    [SerializeField]
    private GameObject restorePurchaseShadow;

    [Header("Lottery panel")]
    [SerializeField]
    private Image lotteryBg;
    [SerializeField]
    private Text lotteryText;
    [SerializeField]
    private Sprite lotteryBgCoins;
    [SerializeField]
    private Sprite lotteryBgTicket;

    [Header("Shop confirmation panel")]
    [SerializeField]
    private ShopSetCharacter shopConfirmationWindow;

    [Header("Kingston confirmation panel")]
    [SerializeField]
    private ShopSetCharacter kingstonWindow;

    [Header("RateMyApp")]
    public GameObject getCoinsText;

    [Header("Recorder")]
    public RecorderController recorderController;
    public GameObject recordButton;
    public GameObject recordButtonShadow;
    public GameObject recordingSprite;

    [Header("Ads")]
    public bool androidAdmobFirst;
    public bool iosAdmobFirst;
    #endregion

    #region enums
    public enum SCREEN_STATE {
        MAIN_MENU,
        SETTINGS_MENU,
        GAMEPLAY,
        SHOP_MENU,
        GAME_OVER,
        PAUSE,
        LOTTERY,
        SETS,
        FREE_TICKET,
        RATE_MY_APP,
        SHOP_CONFIRMATION,
        KINGSTON_CONFIRMATION,
        TAPJOY_WINDOW
    }

    private SCREEN_STATE lastScreenState;

    private SCREEN_STATE currentScreenState;
    #endregion

    #region public accessors
    public SCREEN_STATE CurrentScreenState {
        get { return currentScreenState; }
        set {
            this.lastScreenState = currentScreenState;
            currentScreenState = value;
        }
    }
    #endregion

    #region Helpers
    [Header("Helpers")]
    public bool canBackOnLottery = true;
    #endregion

    #region native mgr
    int showedOnboardingTimes;
    bool shouldHideOnboarding;
    bool gameCenterToolbarOpen;

    AndroidDialog androidDialog;
    AndroidMessage androidMessage;

    bool showingExitDialog;
    bool showingTicketDialog;
    #endregion

    #region stats
    int timesPlayedPerSession = 0;
    #endregion

    #region Administrators

    [SerializeField]
    private string ADMOB_ID_INTERSTITIAL = "ca-app-pub-0000000000000000/0000000000";
    GoogleMobileAds.Api.InterstitialAd interstitial;
    #endregion

    #region monobehaviour methods
    // Use this for initialization
    void Start () {
        DisableAllPanels();

        if (Singleton<DailyRewardManager>.Instance.CanReceiveDaily()) {
            GotoDailyTicketScreen();
        } else {
            GotoMainScreen();
        }

        SetNewCharacter();

        showedOnboardingTimes = 0;
        timesPlayedPerSession = 0;
    }

    protected override void OnEnable() {
        
        base.OnEnable();
        if(ControllersManager.instance != null) { 
            recorderController = ControllersManager.instance.recorderController;
        }
        
        ChartboostSDK.Chartboost.shouldDisplayInterstitial += shouldDisplayInterstitial;
        ChartboostSDK.Chartboost.didClickInterstitial += didClickInterstitial;

        ChartboostSDK.Chartboost.didFailToLoadInterstitial += WhenNoChartboostInterstitialFound;
        LoadAdMobInterstitial();

        TapJoyManager.OnWindowClosed += HandleOnTapjoyWindowClosed;
    }

    private void HandleOnTapjoyWindowClosed(int balance) {
        if (balance != 0) {
            Singleton<GameManager>.Instance.AddCoin(balance, false);
            Singleton<GameManager>.Instance.SaveValues();
            Singleton<TapJoyManager>.Instance.SpendCoins(balance);
        }
    }

    void HandleAdMobFailedToLoad(object sender, GoogleMobileAds.Api.AdFailedToLoadEventArgs e) {
        if (androidAdmobFirst) {
            Debug.Log("-----No admob -----> CB ad");
            ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.GameOver);
        }
    }
    
    void OnDisable() {
        ChartboostSDK.Chartboost.shouldDisplayInterstitial -= shouldDisplayInterstitial;
        ChartboostSDK.Chartboost.didClickInterstitial -= didClickInterstitial;

        ChartboostSDK.Chartboost.didFailToLoadInterstitial -= WhenNoChartboostInterstitialFound;
        interstitial.AdClosed -= HandleAdMobClosed;
        interstitial.AdFailedToLoad -= HandleAdMobFailedToLoad;

        TapJoyManager.OnWindowClosed -= HandleOnTapjoyWindowClosed;
    }

    void HandleAdMobClosed(object sender, EventArgs e) {
        interstitial.Destroy();
        LoadAdMobInterstitial();
    }

    void OnApplicationFocus(bool focusStatus) {
        if(focusStatus == true) {
            if(CurrentScreenState == SCREEN_STATE.GAMEPLAY) {
                PauseClicked();
            }
        }
        else {
            Singleton<AnalyticsManager>.Instance.Log("GameOver", "PlayPerSession", string.Empty, timesPlayedPerSession);
            timesPlayedPerSession = 0;
        }
    }

	void WhenNoChartboostInterstitialFound(ChartboostSDK.CBLocation location, ChartboostSDK.CBImpressionError error) {
		if (error == ChartboostSDK.CBImpressionError.NoAdFound 
			&& !ChartboostSDK.Chartboost.isImpressionVisible() 
			&& !androidAdmobFirst) {
			Debug.Log("-------->No cb ad. Admob ad");
			ShowAdMobInterstitial();
		}
	}

    public void LoadAdMobInterstitial() {
        interstitial = new GoogleMobileAds.Api.InterstitialAd(ADMOB_ID_INTERSTITIAL);
        interstitial.AdClosed += HandleAdMobClosed;
        interstitial.AdFailedToLoad += HandleAdMobFailedToLoad;

        GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder().Build();
        interstitial.LoadAd(request);

        Debug.Log("-------->loading Admob ad");
    }

    public void ShowAdMobInterstitial() {
        if (interstitial.IsLoaded()) {
            interstitial.Show();
        }
        else {
            Debug.Log("--------> NO ADMOB");
            if (androidAdmobFirst) {
                Debug.Log("-----No admob -----> CB ad");
                ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.GameOver);
            }
        }
    }

    public void HideSpinner() {
        Debug.Log("hidding spinner");
        spinnerPanel.SetActive(false);
    }

    public void ShowSpinner() {
        Debug.Log("showing spinner");
        spinnerPanel.SetActive(true);
    }

    public bool HasAds() {
        return Singleton<GameManager>.Instance.hasAds;
    }

    bool shouldDisplayInterstitial(ChartboostSDK.CBLocation location) {
        if (this.currentScreenState == SCREEN_STATE.GAME_OVER)
            return true;
        else
            return false;
    }

    void didClickInterstitial(ChartboostSDK.CBLocation location) {
        Singleton<AnalyticsManager>.Instance.Log("Advertisement", "Interstitial_Clicked", string.Empty, 1);
        AppsFlyerHelper.LogEvent("Advertisement", "Interstitial_Clicked");
    }

    
        
public void PlayClicked() {
        startPanel.SetActive(false);
        GotoInGame();
        SendButtonClickedAnalytics("PlayFromMainMenuBtnClicked");
    }

    public void SettingsClicked() {
        startPanel.SetActive(false);
        lotteryPanel.SetActive(false);
        GotoSettingsScreen();
        SendButtonClickedAnalytics("SettingsBtnClicked");
    }

    public void ShowRateMyApp(bool status) {
        RateMyAppPanel.SetActive(status);
        getCoinsText.SetActive(PlayerPrefs.GetInt("rateMyAppStatus", 0) != -1);

        if (status) {
            SendButtonClickedAnalytics("RateWindowOpened");
            CurrentScreenState = SCREEN_STATE.RATE_MY_APP;
        }
        else {
            CurrentScreenState = lastScreenState;
        }

    }

    public void ShowTapJoy() {
        Singleton<TapJoyManager>.Instance.ShowOffers();
    }

    public void ShopClicked() {
    }

    public void GameCenterClicked() {
        if (Singleton<SocialManager>.Instance) {
            if (!Singleton<SocialManager>.Instance.IsAuthenticated) {
                Singleton<SocialManager>.Instance.Authenticate(ReopenGameCenter);
            }
            else {
                CheckGameCenterButton();
                TogleGameCenterButtonAnim();
            }
        }
    }

    public void CheckGameCenterButton() {
        socialbutton.CallOnAuthenticated();
    }

    public void MoreGamesClicked() {
        string url = "http://m.onelink.me/00000000";
#if PLATFORM_ANDROID
        url = "https://play.google.com/store/apps/developer?id=Sample+Studio";
#endif
        Singleton<AnalyticsManager>.Instance.Log("BTN_CLICK", "MoreGamesBtnClicked", "Android");
        Application.OpenURL(url);
    }

    public void YoutubeChannelClicked() {
        string url = "https://www.youtube.com/user/samplechannel";
#if PLATFORM_ANDROID
        url = "https://www.youtube.com/user/samplechannel";
#endif
        Singleton<AnalyticsManager>.Instance.Log("BTN_CLICK", "KingstonChannelBtnClicked", "Android");
        Application.OpenURL(url);
    }

    public void PauseClicked() {
        if(Singleton<GameManager>.Instance.CharacterDying)
            return;

        inGamePanel.SetActive(false);
        GotoPauseScreen();
        SendButtonClickedAnalytics("PauseBtnClicked");
    }

    public void GoHomeClicked() {
        //go back method to make transitions between panels

        if(CurrentScreenState == SCREEN_STATE.SETTINGS_MENU) {        
            settingsPanel.SetActive(false);
        }
        if(CurrentScreenState == SCREEN_STATE.GAME_OVER) {
            gameOverPanel.SetActive(false);
            SendButtonClickedAnalytics("GoHomeFromGameOverBtnClicked");
        }
        if(CurrentScreenState == SCREEN_STATE.PAUSE) {
            Singleton<GameManager>.Instance.Exit();
            pausePanel.SetActive(false);
            SendButtonClickedAnalytics("GoHomeFromPauseBtnClicked");
            if(Everyplay.IsRecording()) {
                recorderController.Stop();
            }
        }

        GotoMainScreen();
    }

    public void ReplayClicked() {
        //go back method to make transitions between panels
        if (CurrentScreenState == SCREEN_STATE.GAME_OVER) {
            gameOverPanel.SetActive(false);
            SendButtonClickedAnalytics("PlayFromGameOverBtnClicked");
        }
        if(CurrentScreenState == SCREEN_STATE.PAUSE) {
            pausePanel.SetActive(false);           
        }
        if(currentScreenState == SCREEN_STATE.SETS || CurrentScreenState == SCREEN_STATE.MAIN_MENU) {
            startPanel.SetActive(false);
            lotteryPanel.SetActive(false);
            gameOverPanel.SetActive(false);
            SendButtonClickedAnalytics("PlayFromSetsBtnClicked");
        }

        GotoInGame();
    }

    public void ShareClicked() {
        Singleton<SoundController>.Instance.PlayButtonClickedSFX();
        string score = gameOverPointsLabel.text;
        string message = string.Format(Language.Get("TWITTER_MESSAGE"), score, 
            Singleton<GameManager>.Instance.URL_TO_SHARE);
        StartCoroutine(Singleton<GameManager>.Instance.socialShareManager.PostTwitterScreenshot(message));

        SendButtonClickedAnalytics("ShareBtnClicked");
    }

    public void RemoveAdsClicked() {
    }

    public void WatchVideoClicked() {
        Singleton<UnityAdsManager>.Instance.ShowAd(OnvideoRewardCalled);
    }

    void OnvideoRewardCalled(bool success) {
        if (success) {
            Debug.Log("All OK");
            Singleton<GameManager>.Instance.canReceiveReward = false;
            Singleton<GameManager>.Instance.AddCoin(Singleton<GameManager>.Instance.LastGameCoins, true);
            Singleton<GameManager>.Instance.SaveValues();
            SetGameOverValues(false, true);
            Singleton<GameManager>.Instance.LastGameCoins *= 2;

            gameOverCoinsLabel.text = Singleton<GameManager>.Instance.LastGameCoins.ToString();
        }
        else
            Debug.Log("No video reward");
    }

    /// <summary>
    /// Plays the button clicked sound effect.
    /// </summary>
    public void ButtonClickedSFX() {
        Singleton<SoundController>.Instance.PlayButtonClickedSFX();
    }

    public void ResotorePurchasesClicked() {
        ShowSpinner();
        Singleton<PurchaseManager>.Instance.RestoreTransation();
    }

    public void SoundSlideChanged(float value) {
        if (value != 1 && Singleton<SoundController>.Instance.IsMusicEnabled) {
            Singleton<SoundController>.Instance.IsMusicEnabled = false;
            SendButtonClickedAnalytics("MusicOffBtnClicked");
        }  
        else if (value == 1 && !Singleton<SoundController>.Instance.IsMusicEnabled) {
            Singleton<SoundController>.Instance.IsMusicEnabled = true;
            SendButtonClickedAnalytics("MusicOnBtnClicked");
        } 
    }

    public void SoundFXSlideChanged(float value) {
        if (value != 1 && Singleton<SoundController>.Instance.IsSFXEnabled) {
            Singleton<SoundController>.Instance.IsSFXEnabled = false;
            SendButtonClickedAnalytics("SFXOffBtnClicked");
        }  
        else if (value == 1 && !Singleton<SoundController>.Instance.IsSFXEnabled) {
            Singleton<SoundController>.Instance.IsSFXEnabled = true;
            SendButtonClickedAnalytics("SFXOnBtnClicked");
        } 
    }

    public void EveryplayButtonClicked() {
        recorderController.Share();
    }

    public void RecordButtonClicked() {
        if (!recorderController.isRecording)
            recorderController.Record();
        
        SetRecordButton(true);
    }

    void SetRecordButton(bool isRecording) {
        if(!Util.IsHighEndDevice()) {
            recordButton.SetActive(false);
            recordButtonShadow.SetActive(false);
            recordingSprite.SetActive(false);
        }
        else {
            recordButton.SetActive(!isRecording);
            recordButtonShadow.SetActive(!isRecording);
            recordingSprite.SetActive(isRecording);
        }
    }

    void RecordStop() {
        if (recorderController != null) {
            recorderController.Stop();
        }
    }

    #endregion



    #region public methods

    public void GameOver() {
        Singleton<DailyRewardManager>.Instance.IncreaseTimePlayed();

        ShowInterstitial();

        if (Singleton<DailyRewardManager>.Instance.CanReceiveDaily()) {
            GotoDailyTicketScreen();
        } else {
            GotoGameOver();
            SetLottery(true, true);
        }
    }

    private void ShowInterstitial() {
        if (HasAds()) {

            int timesPlayedToShow = PlayerPrefs.GetInt("TimesPlayed", 0);
            ++timesPlayedToShow;

			if (timesPlayedToShow >= TIMES_TO_SHOW_INTERSTITIAL) {
				if (!androidAdmobFirst) {
					ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.GameOver);
				}
				else {
					ShowAdMobInterstitial();
				}

				timesPlayedToShow = 0;
			}
			
			PlayerPrefs.SetInt ("TimesPlayed", timesPlayedToShow);
        }
    }

    public void SetHudPointsColor(Color color) {
        hudPointsLabel.color = color;
    }

    public void SetActiveSets(bool active) {
        SetActiveSets(active, string.Empty);
    }

    public void SetActiveSets(bool active, string name) {
        setWindow.gameObject.SetActive(active);
        SCREEN_STATE backup = lastScreenState;

        if (active) {
            setWindow.SetAllCharacters(name);
            CurrentScreenState = SCREEN_STATE.SETS;
            lastScreenState = backup;
        } else {
            currentScreenState = lastScreenState;
        }
    }

    public void DisableSets() {
        SetActiveSets(false);
    }

    public void BackOnShop() {
        currentScreenState = lastScreenState;
        SetActiveShop(false);
    }

    void GotoShop() {
        gameOverPanel.SetActive(false);
        startPanel.SetActive(false);
        SetActiveSets(false);
        SetActiveShop(true);
    }

    public void SetActiveShop(bool active) {
        SetNewCharacterAsKnown();
        shopWindow.gameObject.SetActive(active);
        if (active) {
            CurrentScreenState = SCREEN_STATE.SHOP_MENU;
            SendButtonClickedAnalytics("ShopBtnClicked");

            gameOverPanel.SetActive(false);
            startPanel.SetActive(false);
            lotteryPanel.SetActive(false);
            lotteryNotEnoughPanel.SetActive(false);
        } else if (currentScreenState != SCREEN_STATE.SHOP_MENU) {
            if (lastScreenState == SCREEN_STATE.GAME_OVER) {
                GotoGameOver();
            } else if (lastScreenState == SCREEN_STATE.MAIN_MENU) {
                GotoMainScreen();
            }
        }
    }

    public void SetLotteryDoorsWindow(bool active) {
        lotteryDoorsPanel.gameObject.SetActive(active);
        if (!active) {
            gameOverPanel.gameObject.SetActive(false);
            startPanel.gameObject.SetActive(false);
        } else {
            inGamePanel.SetActive(false);
            gameOverPanel.SetActive(false);
            lotteryPanel.SetActive(false);
            startPanel.gameObject.SetActive(false);

            bool freeTicket = false;

            if (CurrentScreenState == SCREEN_STATE.FREE_TICKET) {
                daylyTicketPanel.SetActive(false);
                freeTicket = true;
                if (Singleton<SocialManager>.Instance && Singleton<SocialManager>.Instance.IsAuthenticated) {
                    Singleton<SocialManager>.Instance.ReportIncrementalProgress("Gift Season", 1, 5);
                }
            }

            SCREEN_STATE backup = lastScreenState;
            CurrentScreenState = SCREEN_STATE.LOTTERY;

            if (freeTicket) {
                if (backup == SCREEN_STATE.GAMEPLAY) {
                    lastScreenState = SCREEN_STATE.GAME_OVER;
                } else {
                    lastScreenState = backup;
                }
            }

            SendButtonClickedAnalytics("LotteryBtnClicked");
        }
    }

    public void SetHudPoints(int points) {
        hudPointsLabel.text = points.ToString();
    }

    public void SetHudCoins(int currentCoins, int totalCoins) {
        hudCoinsLabel.text = currentCoins.ToString();
		hudTotalCoinsLabel.text = totalCoins.ToString();
    }

    public void LeaderboardClicked() {
        if (Singleton<SocialManager>.Instance) {
            if (!Singleton<SocialManager>.Instance.IsAuthenticated) {
                Singleton<SocialManager>.Instance.Authenticate(ReopenLeaderboards);
            }
            else {
                Singleton<SocialManager>.Instance.ShowLeaderboardUI();
                Singleton<AnalyticsManager>.Instance.LogScreen("Leaderboard");
            }
        }
        Invoke("CheckGameCenterButtons", 1f);
    }

    public void AchievementClicked() {
        if (Singleton<SocialManager>.Instance) {
            if (!Singleton<SocialManager>.Instance.IsAuthenticated) {
                Singleton<SocialManager>.Instance.Authenticate(ReopenAchivements);
            }
            else {
                Singleton<SocialManager>.Instance.ShowAchievementsUI();
                Singleton<AnalyticsManager>.Instance.LogScreen("Achievements");
            }
        }
        Invoke("CheckGameCenterButtons", 1f);
    }

    private void ReopenAchivements() {
        if (Singleton<SocialManager>.Instance.IsAuthenticated) {
            AchievementClicked();
        }
    }

    private void ReopenLeaderboards() {
        if(Singleton<SocialManager>.Instance.IsAuthenticated) {
            LeaderboardClicked();
        }
    }

    private void CheckGameCenterButtons() {
        CheckGameCenterButton();
        if (!Singleton<SocialManager>.Instance.IsAuthenticated && gameCenterToolbarOpen) {
            TogleGameCenterButtonAnim();
        }
    }

    private void TogleGameCenterButtonAnim() {
        gameCenterToolbarOpen = !gameCenterToolbarOpen;
        gameCenterAnimator.SetBool("Open", gameCenterToolbarOpen);
    }

    private void ReopenGameCenter() {
        if (Singleton<SocialManager>.Instance.IsAuthenticated) {
            GameCenterClicked();
        }
    }

    void GotoMainScreen() {
        startPanel.SetActive(true);

        socialbuttonGO.gameObject.SetActive(true);
        socialbuttonShadowGO.gameObject.SetActive(true);
        leaderboardbuttonGO.gameObject.SetActive(true);
        achievementsbuttonGO.gameObject.SetActive(true);
       
        SetLottery(true, true);
        SetShopBlink(shopButtonMain);

        
        CurrentScreenState = SCREEN_STATE.MAIN_MENU;
        Singleton<AnalyticsManager>.Instance.LogScreen("MainMenu");
    }

    void SetNewCharacter() {
        int numCharacters = Collection.Singleton.numAvailableCharacters;
        int knownNumCharacters = PlayerPrefs.GetInt("numCharacters", 0);

        if (knownNumCharacters != numCharacters) {
            newBannerMain.SetActive(true);
            newBannerGameOver.SetActive(true);
        } else {
            newBannerMain.SetActive(false);
            newBannerGameOver.SetActive(false);
        }
    }

    void SetNewCharacterAsKnown() {
        PlayerPrefs.SetInt("numCharacters", Collection.Singleton.numAvailableCharacters);
        newBannerMain.SetActive(false);
        newBannerGameOver.SetActive(false);
    }

    void GotoSettingsScreen() {
        musicSlider.ToggleSlide(Singleton<SoundController>.Instance.IsMusicEnabled);
        sfxSlider.ToggleSlide(Singleton<SoundController>.Instance.IsSFXEnabled);
        settingsPanel.SetActive(true);
        restorePurchaseButton.SetActive(true);
        restorePurchaseShadow.SetActive(true);
        CurrentScreenState = SCREEN_STATE.SETTINGS_MENU;

        Singleton<AnalyticsManager>.Instance.LogScreen("SettingsMenu");
    }

    void GotoInGame() {
        Singleton<GameManager>.Instance.InitCoins();
        SetLottery(false, false);
        gameOverPanel.SetActive(false);
        inGamePanel.SetActive(true);
        if (CurrentScreenState == SCREEN_STATE.PAUSE && Everyplay.IsRecording()) //Is resumig recording
            SetRecordButton(true);
        else
            SetRecordButton(false);             //Is a new game

        if (CurrentScreenState == SCREEN_STATE.PAUSE) {
            Singleton<GameManager>.Instance.PauseJumping(false);
        } else {
            if (HasAds()) {
                int timesPlayedToShow = PlayerPrefs.GetInt("TimesPlayed", 0);

                if (timesPlayedToShow + 1 >= TIMES_TO_SHOW_INTERSTITIAL) {
                    ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.GameOver);
                }
            }

            Singleton<GameManager>.Instance.EnableJumper(true);
            Singleton<GameManager>.Instance.CharacterDying = false;
            ShowOnboarding(true);
            timesPlayedPerSession++;
        }
        CurrentScreenState = SCREEN_STATE.GAMEPLAY;
        Singleton<AnalyticsManager>.Instance.LogScreen("GamePlay");
    }

    void GotoGameOver() {
        inGamePanel.SetActive(false);
        gameOverPanel.SetActive(true);
        ShowOnboarding(false);
        SetShopBlink(shopButtonGameOver);

        SetGameOverValues(Singleton<GameManager>.Instance.LastGameCoins > 0);

        CurrentScreenState = SCREEN_STATE.GAME_OVER;
        //Everyplay button only available if we are recording
        EveryplayButton.SetActive(recorderController != null && recorderController.isRecording);

        Invoke("RecordStop", 1f);
        Singleton<AnalyticsManager>.Instance.LogScreen("GameOverMenu");
    }

    void GotoPauseScreen() {
        Singleton<GameManager>.Instance.PauseJumping(true);
        pausePanel.SetActive(true);
        ShowOnboarding(false);
        CurrentScreenState = SCREEN_STATE.PAUSE;
        Singleton<AnalyticsManager>.Instance.LogScreen("PauseMenu");
    }

    void GotoDailyTicketScreen() {
        startPanel.SetActive(false);
        gameOverPanel.SetActive(false);
        inGamePanel.SetActive(false);
        daylyTicketPanel.SetActive(true);
        CurrentScreenState = SCREEN_STATE.FREE_TICKET;
        Singleton<AnalyticsManager>.Instance.LogScreen("FreeTicket");
    }

    void ShowOnboarding(bool show) {
        if (show) {
            showedOnboardingTimes++;
            if (showedOnboardingTimes > 3) {
                onboardingPanel.SetActive(false);
            } else {
                onboardingPanel.SetActive(true);
            }
        } else {
            onboardingPanel.SetActive(false);
        }
    }

    public void ShowConfirmationWindow(bool status, string folderName = "", string character = "", int charPosition = 0) {
        shopConfirmationWindow.gameObject.SetActive(status);
        SCREEN_STATE backup = lastScreenState;
        if (status) {
            CurrentScreenState = SCREEN_STATE.SHOP_CONFIRMATION;
            lastScreenState = backup;
            shopConfirmationWindow.SetCharacterName(folderName, character, charPosition);
            shopConfirmationWindow.SetButton(false);
            shopConfirmationWindow.SetPrice(Collection.Singleton.GetPrice(folderName, charPosition - 1));
        } else {
            currentScreenState = SCREEN_STATE.SETS;
        }
    }

    public void ShowKingstonWindow(bool status, string folderName = "", string character = "", int charPosition = 0, bool unlocked = false) {
        kingstonWindow.gameObject.SetActive(status);
        SCREEN_STATE backup = lastScreenState;
        if (status) {
            
            CurrentScreenState = SCREEN_STATE.KINGSTON_CONFIRMATION;
            lastScreenState = backup;
            kingstonWindow.SetCharacterName(folderName, character, charPosition);
            kingstonWindow.SetButton(unlocked, false);    
            kingstonWindow.SetPrice(Collection.Singleton.GetPrice(folderName, charPosition - 1));
        } else {
            currentScreenState = SCREEN_STATE.SETS;
        }
    }

    public void BackOnLotteryClicked() {
        lotteryDoorsPanel.SetActive(false);
        if (lastScreenState == SCREEN_STATE.MAIN_MENU) {
            GotoMainScreen();
        } else if (lastScreenState == SCREEN_STATE.GAME_OVER) {
            GotoGameOver();
            SetGameOverValues(false);
        }
    }

    #endregion

    #region private methods

    void DisableAllPanels() {
        startPanel.SetActive(false);
        inGamePanel.SetActive(false);
        lotteryPanel.SetActive(false);
        settingsPanel.SetActive(false);
        pausePanel.SetActive(false);
        gameOverPanel.SetActive(false);
    }

    void SetGameOverValues(bool videoRewardButton = true, bool rewarded = false) {
        gameOverNewBest.gameObject.SetActive(Singleton<GameManager>.Instance.newBest);
        gameOverVideoReward.gameObject.SetActive(videoRewardButton && Singleton<GameManager>.Instance.canReceiveReward);
        gameOverVRParticles.gameObject.SetActive(rewarded);
        if (rewarded == false) {
            gameOverPointsLabel.text = Singleton<GameManager>.Instance.Points.ToString();
        }
        gameOverBestPointsLabel.text = Singleton<GameManager>.Instance.BestPoints.ToString();
        gameOverCoinsLabel.text = Singleton<GameManager>.Instance.LastGameCoins.ToString();
		SetLottery(true, true);
        SetTapjoyBannerEnabled();
    }

    void SetTapjoyBannerEnabled() {
        if (TapJoyManager.Instance != null) {
            tapjoyBanner.SetActive(TapJoyManager.Instance.IsContentReady);
        }
        else {
            tapjoyBanner.SetActive(false);
        }
    }

    void SetShopBlink(TweenImageSprite target) {
        target.SetTween(Singleton<GameManager>.Instance.newCharacterUnlocked);
    }

    void SetLotteryAsFree(bool freeTicket) {
        if (freeTicket) {
            Language.LocalizeUIText(lotteryText, "GET_CHARACTER_TICKET_TEXT", true);
            lotteryBg.sprite = lotteryBgTicket;
        } else {
            Language.LocalizeUIText(lotteryText, "GET_CHARACTER_TEXT", true);
            lotteryBg.sprite = lotteryBgCoins;
        }
    }

    public void SetLottery(bool active = true, bool notEnough = true) {
        bool enoughMoney = Singleton<GameManager>.Instance.TotalCoins >= Singleton<GameManager>.Instance.coinsToLottery;
        bool showLottery = active && enoughMoney;
        lotteryPanel.SetActive(showLottery);
        lotteryNotEnoughPanel.SetActive(!showLottery && notEnough);

        if (!active) {
            return;
        }

        SetLotteryAsFree(false);

        coinsToNextLabel.text = (Singleton<GameManager>.Instance.coinsToLottery - Singleton<GameManager>.Instance.TotalCoins).ToString();
    }

    void Update() {

        if (Input.GetKeyUp(KeyCode.Escape)) {

            if (ChartboostSDK.Chartboost.isAnyViewVisible())
                return;

            switch (CurrentScreenState) {
            case SCREEN_STATE.MAIN_MENU:
                if (!showingExitDialog) {
                    ShowDialog(Language.Get("EXIT_TITLE"), Language.Get("EXIT_TEXT"));
                }
                break;

            case SCREEN_STATE.SETTINGS_MENU:
            case SCREEN_STATE.GAME_OVER:
                GoHomeClicked();
                break;

            case SCREEN_STATE.GAMEPLAY:
                PauseClicked();
                break;

            case SCREEN_STATE.PAUSE:
                ReplayClicked();
                break;

            case SCREEN_STATE.LOTTERY:
                if (canBackOnLottery) {
                    BackOnLotteryClicked();
                }
                break;

            case SCREEN_STATE.SHOP_MENU:
                BackOnShop();
                break;

            case SCREEN_STATE.SETS:
                GotoShop();
                break;

            case SCREEN_STATE.FREE_TICKET:
                if (!showingTicketDialog) {
                    ShowMessage(Language.Get("TICKET_DIALOG_TITLE"), Language.Get("TICKET_DIALOG_TEXT"));
                }
                break;

            case SCREEN_STATE.RATE_MY_APP:
                ShowRateMyApp(false);
                break;

            case SCREEN_STATE.SHOP_CONFIRMATION:
                ShowConfirmationWindow(false);
                break;

            case SCREEN_STATE.KINGSTON_CONFIRMATION:
                ShowKingstonWindow(false);
                break;

            case SCREEN_STATE.TAPJOY_WINDOW:
                currentScreenState = SCREEN_STATE.GAME_OVER;
                lastScreenState = SCREEN_STATE.GAMEPLAY;
                break;

            }
        }

        if (showedOnboardingTimes > 3) {
            return;
        }

        if (onboardingPanel.activeSelf && CurrentScreenState == SCREEN_STATE.GAMEPLAY && Input.touches.Length != 0) {
            if (Input.touches[0].phase == TouchPhase.Began) {
                shouldHideOnboarding = true;
            }

            if (shouldHideOnboarding && Input.touches[0].phase == TouchPhase.Ended) {
                ShowOnboarding(false);
                shouldHideOnboarding = false;
            }
        }
    }

    void ShowDialog(string messageTitle, string messageToShow) {
        showingExitDialog = true;
        this.androidDialog = AndroidDialog.Create(messageTitle, messageToShow);
        androidDialog.OnComplete += OnPopUpCallBack;
    }

    private void OnPopUpCallBack(AndroidDialogResult result) {
        androidDialog.OnComplete -= OnPopUpCallBack;
        showingExitDialog = false;

        switch (result) {
        case AndroidDialogResult.YES:
            Application.Quit();
            break;

        case AndroidDialogResult.NO:
            break;
        }
    }

    void ShowMessage(string messageTitle, string messageToShow) {
        showingTicketDialog = true;
        this.androidMessage = AndroidMessage.Create(messageTitle, messageToShow);
        androidMessage.OnComplete += OnMessageCallBack;
    }

    void OnMessageCallBack() {
        androidMessage.OnComplete -= OnMessageCallBack;
        showingTicketDialog = false;
    }

    void SendButtonClickedAnalytics(string buttonName) {
        Singleton<AnalyticsManager>.Instance.Log("BTN_CLICK", buttonName, "Android");
    }



    #endregion
}
