/*
 * Drives sound, rewarded video, interstitials, the offer wall, purchase restoring and push
 * start-up through Play commands, then checks printed lines, coin totals and saved preferences. Ad
 * networks are steered through static no-fill switches, Restart replays start-up so its output can
 * be read, and private fields are reached by reflection.
 */
using System.Reflection;
using ChartboostSDK;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;
using static UIManager.SCREEN_STATE;

// Sound, video reward, interstitials, offer wall, restore purchases and push.
public class ServiceTests : GameTest {

    /// <summary>
    /// Each pair holds a SoundController method name and the sound that method is expected to play.
    /// </summary>
    static readonly string[][] eventSounds = {
        new[] { "PlayButtonClickedSFX", "buttonClicked" }, new[] { "PlayLandingSFX", "landingFX" },
        new[] { "FallOnWaterSFX", "fallOnWaterFX" }, new[] { "KingstonWaterSFX", "fallOnWaterKingstonFX" },
        new[] { "CoinCollectedSFX", "coinCollected" }, new[] { "JumpingSFX", "jumpingFX" },
        new[] { "PlayAmbientSFX", "ambientFX" }, new[] { "PlayStretchSFX", "stretchFX" },
        new[] { "PlayLotteryCelebrationSFX", "lotteryCelebrationFX" }, new[] { "PlayLotteryNewSFX", "lotteryNewFX" },
        new[] { "PlayLotteryOldSFX", "lotteryOldFX" }, new[] { "PlayLotterySpinSFX", "lotterySpinFX" },
        new[] { "CoinsRewardSFX", "coinsRewardFX" },
    };

    static SoundController Sound { get { return Singleton<SoundController>.Instance; } }

    [Fact]
    public void EachEventSoundPlaysOnlyWhileEffectsAreOn() {
        foreach (string[] sound in eventSounds) {
            Assert.Contains("sound: " + sound[1] + " plays", Play("SoundController " + sound[0]));
        }
        // Turning effects off also stops the ambient loop, and afterwards no event sound may print
        // plays at all.
        Assert.Contains("sound: ambientFX stops", Play("SoundController set_IsSFXEnabled false"));
        foreach (string[] sound in eventSounds) {
            Assert.DoesNotContain("plays", Play("SoundController " + sound[0]));
        }
    }

    [Fact]
    public void EffectsComeBackAtTheirVolumesAndMusicFollowsItsSwitch() {
        // The click volume is changed before the controller is deactivated and reactivated, and
        // 0.4 is what must come back when effects return.
        AudioSource click = Find("buttonClicked").GetComponent<AudioSource>();
        click.volume = 0.4f;
        Find("SoundController").SetActive(false);
        Find("SoundController").SetActive(true);
        Sound.IsSFXEnabled = false;
        Assert.Equal(0f, click.volume);
        // Cycling the controller again while effects are off and the volume reads 0 must not lose
        // the 0.4.
        Find("SoundController").SetActive(false);
        Find("SoundController").SetActive(true);
        Assert.Contains("sound: ambientFX plays", Play("SoundController set_IsSFXEnabled true"));
        Assert.Equal(0.4f, click.volume);

        Assert.Contains("sound: gameMusic stops", Play("SoundController StopMusic"));
        Assert.Contains("sound: gameMusic plays", Play("SoundController ResumeMusic"));
        Play("SoundController set_IsMusicEnabled false");
        Assert.DoesNotContain("plays", Play("SoundController ResumeMusic"));

        Sound.EnableMusicAndSFX(false);
        Assert.False(Sound.IsMusicAndSFXEnabled());
    }

    [Fact]
    public void VideoRewardDoublesTheGamesCoinsOrChangesNothingWithoutAVideo() {
        // Five coins in one game; watching the video doubles them to 10 on the label and in the
        // saved total.
        Play("UIManager PlayClicked", "GameManager AddCoin 5 false", "UIManager GameOver");
        string printed = Play("UIManager WatchVideoClicked");
        Assert.Contains("sound: coinsRewardFX plays", printed);
        Assert.Equal("10", Label("gameOverCoinsLabel"));
        Assert.True(Shown("gameOverVRParticles"));
        Assert.False(Shown("gameOverVideoReward"));
        Assert.Equal(10, SecurePlayerPrefs.GetInt("TotalCoins", 0));

        // With no video available the second game's 5 coins stay as they are, so the total is 10
        // plus 5, 15.
        Play("UIManager ReplayClicked", "GameManager AddCoin 5 false", "UIManager GameOver", "UnityAdsManager set_NoFill true");
        Assert.Contains("log: No video reward", Play("UIManager WatchVideoClicked"));
        Assert.Equal("5", Label("gameOverCoinsLabel"));
        Assert.Equal(15, Manager.TotalCoins);
    }

    /// <summary>
    /// Sets the play counter to 5 so the next game over is the sixth; the trailing frame step lets
    /// the interstitial appear.
    /// </summary>
    string SixthGameOver() {
        PlayerPrefs.SetInt("TimesPlayed", 5);
        return Play("UIManager PlayClicked", "UIManager GameOver", "frame");
    }

    [Fact]
    public void SixthGameOverShowsAChartboostInterstitialWhoseClickIsLogged() {
        Assert.Contains("ad: Chartboost interstitial shown at Game Over", SixthGameOver());
        Assert.Equal(0, PlayerPrefs.GetInt("TimesPlayed"));
        Assert.Contains("analytics: Advertisement Interstitial_Clicked", Play("Chartboost ClickInterstitial"));
    }

    [Fact]
    public void InterstitialsCountOnlyWithAdsAndFallBackOnTheOtherNetwork() {
        // From 4 the first game over counts to 5 without an ad; with hasAds off the next neither
        // shows an ad nor counts.
        PlayerPrefs.SetInt("TimesPlayed", 4);
        Assert.DoesNotContain("ad:", Play("UIManager PlayClicked", "UIManager GameOver", "frame"));
        Manager.hasAds = false;
        Assert.DoesNotContain("ad:", Play("UIManager ReplayClicked", "UIManager GameOver", "frame"));
        Assert.Equal(5, PlayerPrefs.GetInt("TimesPlayed"));

        Restart();
        Chartboost.NoFill = true;
        Assert.Contains("ad: AdMob interstitial", SixthGameOver());

        Restart();
        // With AdMob first it is shown, and once AdMob has no fill Chartboost takes the next sixth
        // game over.
        UI.androidAdmobFirst = true;
        Assert.Contains("ad: AdMob interstitial", SixthGameOver());
        InterstitialAd.NoFill = true;
        Chartboost.NoFill = false;
        PlayerPrefs.SetInt("TimesPlayed", 5);
        Assert.Contains("ad: Chartboost interstitial", Play("UIManager ReplayClicked", "UIManager GameOver", "frame"));

        Restart();
        // AdMob is asked first here but, with its no-fill switch from above still on, Chartboost
        // is shown.
        UI.androidAdmobFirst = true;
        Assert.Contains("ad: Chartboost interstitial", SixthGameOver());
    }

    [Fact]
    public void OfferWallBalanceBecomesCoinsWhenItCloses() {
        Assert.Contains("offers: offer wall shown", Play("UIManager ShowTapJoy"));
        // Credited currency is spent in full on closing: 30 on the wall becomes 30 coins, saved,
        // and leaves a balance of 0.
        Assert.Contains("offers: 30 spent, balance 0", Play("TapJoyManager Credit 30", "TapJoyManager CloseOffers"));
        Assert.Equal(30, Manager.TotalCoins);
        Assert.Equal(30, SecurePlayerPrefs.GetInt("TotalCoins", 0));

        Assert.DoesNotContain("spent", Play("UIManager ShowTapJoy", "TapJoyManager CloseOffers"));
        Assert.Equal(30, Manager.TotalCoins);
    }

    [Fact]
    public void GameOverBannerShowsOnlyWhileTheWallHasOffers() {
        Play("UIManager PlayClicked", "UIManager GameOver");
        Assert.True(Shown("tapjoyBanner"));
        Play("TapJoyManager set_IsContentReady false", "UIManager ReplayClicked", "UIManager GameOver");
        Assert.False(Shown("tapjoyBanner"));
    }

    [Fact]
    public void RestoreShowsTheSpinnerRestoresNothingAndHidesIt() {
        // Restoring shows the spinner, finds nothing, hides the spinner again and leaves ads on.
        string printed = Play("UIManager SettingsClicked", "UIManager ResotorePurchasesClicked");
        Assert.Contains("log: showing spinner", printed);
        Assert.Contains("billing: no purchases to restore", printed);
        Assert.False(Shown("spinnerPanel"));
        Assert.True(Manager.hasAds);
    }

    [Fact]
    public void PushStartsWithTheLiveKeyOrTheDevKeyInADebugBuild() {
        // Restart returns the start-up output, where push starts with the live key, or with the
        // dev key once the build counts as debug.
        Assert.Contains("push: Batch started with API key LIVE-API-KEY, push sender ID 123456789012", Restart());
        Debug.isDebugBuild = true;
        Assert.Contains("push: Batch started with API key DEV-API-KEY, push sender ID 123456789012", Restart());
    }

    [Fact]
    public void PushDoesNotStartWithAnEmptyKeyOrSenderId() {
        BatchManager batch = Find("BatchManager").GetComponent<BatchManager>();
        // The sender ID is private, so it is cleared through reflection; with it empty, Start
        // prints no push line.
        FieldInfo senderId = typeof(BatchManager).GetField("gCMSenderID", BindingFlags.Instance | BindingFlags.NonPublic);
        senderId.SetValue(batch, string.Empty);
        Assert.DoesNotContain("push:", Play("BatchManager Start"));

        senderId.SetValue(batch, "123456789012");
        Debug.isDebugBuild = true;
        // Reads the private androidApiKey object and empties its private dev field, the key a
        // debug build uses, so Start must again print nothing.
        typeof(BatchManager).Assembly.GetType("ApiKey").GetField("dev", BindingFlags.Instance | BindingFlags.NonPublic)
            .SetValue(typeof(BatchManager).GetField("androidApiKey", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(batch), string.Empty);
        Assert.DoesNotContain("push:", Play("BatchManager Start"));
    }
}
