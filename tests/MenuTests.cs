/*
 * Drives the menus by passing command lines to Play, then checks the screen state, UI text, saved
 * PlayerPrefs and the text Play returns. A command names an object and a method or property setter
 * with optional arguments, and "key Escape" presses a key. Restart is used where a setting must
 * survive a reload.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static UIManager.SCREEN_STATE;

// Settings, shop, rate my app, share, social, links and recording.
public class MenuTests : GameTest {

    /// <summary>
    /// Returns the text of the stateLabel child under the named slider, ON or OFF here.
    /// </summary>
    static string Slider(string slider) {
        return Find(slider, "stateLabel").GetComponent<Text>().text;
    }

    [Fact]
    public void SettingsSwitchesAreSavedAcrossARestartAndShownByTheSliders() {
        Play("UIManager SettingsClicked");
        Assert.Equal(SETTINGS_MENU, Screen);
        Assert.Equal("ON", Slider("musicSlider"));
        // Both switches go to 0 in one call; only the music change shows in the output, so the
        // effects switch is checked through its saved value.
        Assert.Contains("sound: gameMusic stops", Play("UIManager SoundSlideChanged 0", "UIManager SoundFXSlideChanged 0"));
        Assert.Equal(0, PlayerPrefs.GetInt("MusicBool", 1));
        Assert.Equal(0, PlayerPrefs.GetInt("SFXBool", 1));

        // After the reload both sliders must read OFF and the click must stay silent, which the
        // saved values alone have to carry.
        Restart();
        Play("UIManager SettingsClicked");
        Assert.Equal("OFF", Slider("musicSlider"));
        Assert.Equal("OFF", Slider("sfxSlider"));
        Assert.DoesNotContain("buttonClicked plays", Play("UIManager ButtonClickedSFX"));

        Assert.Contains("sound: gameMusic plays", Play("UIManager SoundSlideChanged 1", "UIManager SoundFXSlideChanged 1"));
        Assert.Contains("buttonClicked plays", Play("UIManager ButtonClickedSFX"));
    }

    [Fact]
    public void ShopShowsSetsAndCharactersWithTheirPricesAndGoesBack() {
        Play("UIManager SetActiveShop true");
        Assert.Equal(SHOP_MENU, Screen);
        // Opening the shop stores how many characters the collection offers under numCharacters.
        Assert.Equal(Collection.Singleton.numAvailableCharacters, PlayerPrefs.GetInt("numCharacters"));

        Play("UIManager SetActiveSets true Animals");
        Assert.Equal(SETS, Screen);
        // The label joins each character of the set with its price, separated by a comma and
        // space.
        Assert.Equal("Frog 150, Rabbit 150, Kangaroo 300", Label("charactersLabel"));

        Play("UIManager ShowConfirmationWindow true Animals Kangaroo 3");
        Assert.Equal(SHOP_CONFIRMATION, Screen);
        Assert.Equal("Kangaroo", Find("shopConfirmationWindow", "nameLabel").GetComponent<Text>().text);
        Assert.Equal("300", Find("shopConfirmationWindow", "priceLabel").GetComponent<Text>().text);
        // Kangaroo can be bought, whereas the Kingston window below, opened with its last argument
        // false, hides the buy button.
        Assert.True(Find("shopConfirmationWindow", "buyButton").activeSelf);
        Play("key Escape", "UIManager ShowKingstonWindow true Kingston Kingston 1 false");
        Assert.Equal(KINGSTON_CONFIRMATION, Screen);
        Assert.Equal("500", Find("kingstonWindow", "priceLabel").GetComponent<Text>().text);
        Assert.False(Find("kingstonWindow", "buyButton").activeSelf);

        Play("key Escape");
        Assert.Equal(SETS, Screen);
        Play("key Escape", "UIManager BackOnShop");
        Assert.Equal(MAIN_MENU, Screen);
        // Leaving the shop returns to whichever screen opened it: here game over, not the main
        // menu.
        Play("UIManager PlayClicked", "UIManager GameOver", "UIManager SetActiveShop true", "UIManager BackOnShop");
        Assert.Equal(GAME_OVER, Screen);
    }

    [Fact]
    public void RateMyAppKeepsTheStatusAndOpensTheStoreOrCancels() {
        Play("UIManager ShowRateMyApp true");
        Assert.Equal(RATE_MY_APP, Screen);
        Assert.True(Shown("getCoinsText"));
        // Rating opens the same store address used for sharing and records -1 both in PlayerPrefs
        // and on the manager.
        Assert.Contains("url: " + Manager.URL_TO_SHARE, Play("RateMyAppManager RateMyApp"));
        Assert.Equal(-1, PlayerPrefs.GetInt("rateMyAppStatus"));
        Assert.Equal(-1, Manager.appRated);

        // Cancel returns to the main menu; when the prompt is shown again the coins text is no
        // longer offered.
        Play("RateMyAppManager Cancel");
        Assert.Equal(MAIN_MENU, Screen);
        Assert.False(Shown("RateMyAppPanel"));
        Play("UIManager ShowRateMyApp true");
        Assert.False(Shown("getCoinsText"));
    }

    [Fact]
    public void SharePostsTheLocalizedMessageWithTheScoreAndLink() {
        // set_Points calls the score property setter directly, so the shared message carries 12
        // without playing.
        string printed = Play("UIManager PlayClicked", "GameManager set_Points 12", "UIManager GameOver", "UIManager ShareClicked");
        Assert.Contains("sound: buttonClicked plays", printed);
        Assert.Contains("share: posted \"I scored 12 points! Can you beat me? " + Manager.URL_TO_SHARE + "\"", printed);
    }

    [Fact]
    public void SocialButtonsSignInFirstThenShowTheirScreens() {
        // The first click signs the local player in, opens the panel and swaps to the signed-in
        // sprite; a second click closes the panel.
        string printed = Play("UIManager GameCenterClicked");
        Assert.Contains("social: local player signed in", printed);
        Assert.True(Find("gameCenterAnimator").GetComponent<Animator>().GetBool("Open"));
        Assert.Equal("signedInSprite", Find("socialbutton", "image").GetComponent<Image>().sprite.name);

        Assert.Contains("social: leaderboard shown", Play("UIManager LeaderboardClicked"));
        Assert.Contains("social: achievements shown", Play("UIManager AchievementClicked"));
        Play("UIManager GameCenterClicked");
        Assert.False(Find("gameCenterAnimator").GetComponent<Animator>().GetBool("Open"));
    }

    [Fact]
    public void MoreGamesAndYoutubeOpenTheirAndroidLinks() {
        string printed = Play("UIManager MoreGamesClicked", "UIManager YoutubeChannelClicked");
        Assert.Contains("url: https://play.google.com/store/apps/developer?id=Sample+Studio", printed);
        Assert.Contains("analytics: BTN_CLICK MoreGamesBtnClicked Android", printed);
        Assert.Contains("url: https://www.youtube.com/user/samplechannel", printed);
    }

    [Fact]
    public void RecordingStartsStopsAtGameOverAndIsShared() {
        Play("UIManager PlayClicked");
        // Recording swaps the record button for the recording indicator, and game over stops it
        // and offers the share button.
        Assert.True(Shown("recordButton"));
        Assert.Contains("recorder: recording started", Play("UIManager RecordButtonClicked"));
        Assert.True(Shown("recordingSprite"));
        Assert.False(Shown("recordButton"));

        Assert.Contains("recorder: recording stopped", Play("UIManager GameOver"));
        Assert.True(Shown("EveryplayButton"));
        Assert.Contains("recorder: sharing", Play("UIManager EveryplayButtonClicked"));

        // Going home from pause during a second recording stops it too, not only game over.
        Play("UIManager ReplayClicked", "UIManager RecordButtonClicked", "UIManager PauseClicked");
        Assert.Contains("recorder: recording stopped", Play("UIManager GoHomeClicked"));
    }

    [Fact]
    public void RecordButtonStaysHiddenOnADeviceThatIsNotHighEnd() {
        // With 1024 MB of system memory the device does not count as high end, so no record button
        // appears.
        SystemInfo.systemMemorySize = 1024;
        Play("UIManager PlayClicked");
        Assert.False(Shown("recordButton"));
    }
}
