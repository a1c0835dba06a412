/*
 * Each Fact starts from the fresh game that GameTest builds with no saved settings and drives it
 * only through input lines, then reads the screen state, which objects are shown, label texts and
 * stored values. Restart closes the game and builds a new one over the same saved settings, so
 * persistence is checked across it. Timed checks compare the LastDaily value written through
 * SecurePlayerPrefs against Now(), in whole seconds.
 */
using System;
using UnityEngine;
using Xunit;
using static UIManager.SCREEN_STATE;

// Start, play, game over, back key, daily ticket, lottery, terrain and encryption.
public class FlowTests : GameTest {

    /// <summary>
    /// Whole seconds since the Unix epoch, the same unit the tests write to LastDaily and compare
    /// its stored value against.
    /// </summary>
    static int Now() {
        return (int)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
    }

    [Fact]
    public void OpensOnMainMenuOrOnTheDueTicketAndShowsTheNewCharacterBannerUntilTheShop() {
        Assert.Equal(MAIN_MENU, Screen);
        Assert.True(Shown("newBannerMain"));

        // Visiting the shop is what hides the banner after the restart. Setting LastDaily to 0
        // puts the last claim far in the past, so the restarted game opens on the due ticket
        // instead of the main menu.
        Play("UIManager SetActiveShop true", "UIManager BackOnShop", "SecurePlayerPrefs SetInt LastDaily 0");
        Restart();

        Assert.Equal(FREE_TICKET, Screen);
        Assert.False(Find("newBannerMain").activeSelf);
    }

    [Fact]
    public void PlayPausesAndResumesWithItsPointsAndCoinsThenGoesHome() {
        Play("UIManager PlayClicked");
        Assert.True(Shown("onboardingPanel"));
        // Setting points and adding coins mid-run must survive pause and resume unchanged, as the
        // checks after ReplayClicked show; timeScale is 0 only while paused.
        Play("touch Began", "touch Ended", "GameManager set_Points 7", "GameManager AddCoin 2 false", "UIManager PauseClicked");
        Assert.False(Shown("onboardingPanel"));
        Assert.Equal(PAUSE, Screen);
        Assert.Equal(0f, Time.timeScale);

        Play("UIManager ReplayClicked");
        Assert.Equal(GAMEPLAY, Screen);
        Assert.Equal(7, Manager.Points);
        Assert.Equal(2, Manager.LastGameCoins);
        Assert.Equal(1f, Time.timeScale);

        // Losing or regaining focus during play sends the game to the pause screen.
        Play("UIManager OnApplicationFocus true");
        Assert.Equal(PAUSE, Screen);
        Play("UIManager GoHomeClicked");
        Assert.Equal(MAIN_MENU, Screen);
        Assert.False(Shown("jumper"));
    }

    [Fact]
    public void OnboardingOnlyOnTheFirstThreeGamesAndNoPauseWhileDying() {
        for (int game = 1; game <= 4; game++) {
            Play("UIManager PlayClicked");
            // Games 1 to 3 show the onboarding panel and game 4 does not.
            Assert.Equal(game <= 3, Shown("onboardingPanel"));
            Play("UIManager PauseClicked", "UIManager GoHomeClicked");
        }
        // While the character is dying, neither the back key nor the pause button may leave the
        // gameplay screen.
        Play("UIManager PlayClicked", "GameManager set_CharacterDying true", "key Escape", "UIManager PauseClicked");
        Assert.Equal(GAMEPLAY, Screen);
    }

    [Fact]
    public void GameOverShowsPointsBestAndCoinsAndTheyAreKept() {
        Play("UIManager PlayClicked", "GameManager set_Points 12", "GameManager AddCoin 5 false", "UIManager SetHudPointsColor red");
        Assert.Equal("12", Label("hudPointsLabel"));
        Assert.Equal("5", Label("hudCoinsLabel"));
        Assert.Equal(Color.red, Find("hudPointsLabel").GetComponent<UnityEngine.UI.Text>().color);

        Play("UIManager GameOver");
        Assert.Equal(GAME_OVER, Screen);
        Assert.Equal("12", Label("gameOverPointsLabel"));
        Assert.Equal("12", Label("gameOverBestPointsLabel"));
        Assert.Equal("5", Label("gameOverCoinsLabel"));
        Assert.True(Shown("gameOverNewBest"));
        Assert.True(Shown("gameOverVideoReward"));
        Assert.True(Shown("lotteryNotEnoughPanel"));
        // With 5 coins the label reads 15. The lottery test below shows the fee: 25 coins minus
        // the fee leave 5, so the fee is 20, and 20 − 5 = 15 coins still needed.
        Assert.Equal("15", Label("coinsToNextLabel"));

        Restart();
        Assert.Equal(12, Manager.BestPoints);
        Assert.Equal(5, Manager.TotalCoins);
    }

    [Fact]
    public void GameOverOffersTheLotteryWithEnoughCoinsAndTheVideoOnlyForCoins() {
        Play("UIManager PlayClicked", "GameManager set_Points 12", "UIManager GameOver");
        // This run earned no coins, so the video reward is hidden, and 0 coins are too few for the
        // lottery.
        Assert.False(Shown("gameOverVideoReward"));
        Assert.False(Shown("lotteryPanel"));

        Play("UIManager ReplayClicked", "GameManager set_Points 3", "GameManager AddCoin 25 false", "UIManager GameOver");
        Assert.True(Shown("lotteryPanel"));
        Assert.False(Shown("lotteryNotEnoughPanel"));
        Assert.False(Shown("gameOverNewBest"));
        // A score of 3 is below the saved best of 12, so the best label keeps 12 and no new-best
        // badge shows.
        Assert.Equal("12", Label("gameOverBestPointsLabel"));
    }

    [Fact]
    public void BackKeyOnTheMainMenuAsksToExitAndOnTheTicketShowsTheMessage() {
        Assert.Contains("dialog: Exit: Do you want to leave the game?", Play("key Escape"));
        Play("AndroidDialog Answer NO");
        Assert.False(game.HasQuit);

        // With the rate dialog open, the first Escape only closes it; the exit question comes with
        // the next Escape.
        Play("UIManager ShowRateMyApp true", "key Escape");
        Assert.Equal(MAIN_MENU, Screen);
        Assert.Contains("dialog: Exit", Play("key Escape"));
        Assert.Contains("app: quit", Play("AndroidDialog Answer YES"));
        Assert.True(game.HasQuit);

        Play("SecurePlayerPrefs SetInt LastDaily 0");
        Restart();
        Assert.Contains("message: Free ticket: Use your free ticket before you go!", Play("key Escape"));
    }

    [Fact]
    public void BackKeyOnEachScreen() {
        Play("UIManager SettingsClicked", "key Escape");
        Assert.Equal(MAIN_MENU, Screen);
        Play("UIManager PlayClicked", "key Escape");
        Assert.Equal(PAUSE, Screen);
        Play("key Escape", "UIManager GameOver", "UIManager SetLotteryDoorsWindow true", "key Escape");
        Assert.Equal(GAME_OVER, Screen);
        Play("key Escape");
        Assert.Equal(MAIN_MENU, Screen);
        Play("UIManager SetActiveShop true", "UIManager SetActiveSets true Classic", "key Escape");
        Assert.Equal(SHOP_MENU, Screen);
        Play("key Escape");
        Assert.Equal(MAIN_MENU, Screen);

        // With backing out of the lottery switched off, Escape must leave the doors screen in
        // place.
        UI.canBackOnLottery = false;
        Play("UIManager SetLotteryDoorsWindow true", "key Escape");
        Assert.Equal(LOTTERY, Screen);
    }

    [Fact]
    public void ThirdGameGivesTheTicketWhoseClaimIsTimedAndKeptEncrypted() {
        Play("UIManager PlayClicked", "UIManager GameOver", "UIManager ReplayClicked", "UIManager GameOver");
        Assert.Equal(GAME_OVER, Screen);
        Play("UIManager ReplayClicked", "UIManager GameOver");
        Assert.Equal(FREE_TICKET, Screen);

        Play("DailyRewardManager SetLastTime");
        Assert.True(Shown("notification"));
        // Allows from 06:00:00 down to 05:59:50, so up to ten seconds may pass between claiming
        // and reading the countdown.
        Assert.Matches("returns: 0(6:00:00|5:59:5[0-9])", Play("DailyRewardManager GetFormatedTime"));
        // The plain entry under LastDaily must not parse as an integer, so the claim time is not
        // kept as readable text, while SecurePlayerPrefs still reads it back.
        Assert.False(int.TryParse(PlayerPrefs.GetString("LastDaily"), out _));
        // The claim time read back must be no more than five seconds old.
        Assert.InRange(SecurePlayerPrefs.GetInt("LastDaily", 0), Now() - 5, Now());
        Assert.Equal(4, SecurePlayerPrefs.GetInt("timesToTicket", 0));
    }

    [Fact]
    public void TicketIsDueOnlyOnceTheIntervalHasPassed() {
        // 359 × 60 = 21540 seconds, just under the six hours (21600) that the countdown starts
        // from, so the ticket is not yet due. 361 × 60 = 21660 makes it due, and the countdown
        // then reads zero.
        SecurePlayerPrefs.SetInt("LastDaily", Now() - 359 * 60);
        Restart();
        Assert.Equal(MAIN_MENU, Screen);

        SecurePlayerPrefs.SetInt("LastDaily", Now() - 361 * 60);
        Restart();
        Assert.Equal(FREE_TICKET, Screen);
        Assert.Contains("returns: 00:00:00", Play("DailyRewardManager GetFormatedTime"));
    }

    [Fact]
    public void LotteryDoorsOpenWithTheTicketOrTheFeeAndTheirPiecesPlay() {
        Play("SecurePlayerPrefs SetInt LastDaily 0");
        Restart();
        Play("UIManager SetLotteryDoorsWindow true");
        Assert.Equal(LOTTERY, Screen);
        Assert.True(Shown("lotteryDoorsPanel"));
        Play("UIManager BackOnLotteryClicked");
        Assert.Equal(MAIN_MENU, Screen);

        Play("GameManager AddCoin 25 false", "EntryLottery LessMoney");
        Assert.Equal(5, Manager.TotalCoins);

        float angle = Find("lotteryWheel").transform.eulerAngles.y;
        Play("frame 90");
        // The stub's Rotate keeps angles as a remainder of 360, so this exact sum holds only while
        // the start angle plus 90 stays under 360.
        Assert.Equal(angle + 90f, Find("lotteryWheel").transform.eulerAngles.y);

        Animator box = Find("lotteryBox").GetComponent<Animator>();
        box.SetBool("BoxSelected", true);
        // Entering the Closed state of the doors' animator must clear the box's BoxSelected flag.
        Play("lotteryDoors Play Closed");
        Assert.False(box.GetBool("BoxSelected"));
        Assert.Contains("sound: lotterySpinFX plays", Play("SoundController PlayLotterySpinSFX"));
    }

    [Fact]
    public void TicketDoorsAfterAGameGoBackToTheGameOver() {
        Play("UIManager PlayClicked", "UIManager GameOver", "UIManager ReplayClicked", "UIManager GameOver",
            "UIManager ReplayClicked", "UIManager GameOver", "UIManager SetLotteryDoorsWindow true", "key Escape");
        Assert.Equal(GAME_OVER, Screen);
    }

    [Fact]
    public void TerrainPiecesMoveAheadOnlyDuringPlayAndGoBackForANewRun() {
        Play("UIManager PlayClicked", "terrain1 OnTriggerExit TerrainBGWatchdog");
        // A terrain piece leaving the watchdog trigger during play moves ahead (to 200). Off play,
        // a piece stays where it was (100), and starting a new run puts terrain1 back at 0.
        Assert.Equal(200f, Find("terrain1").transform.position.z);

        Play("UIManager PauseClicked", "UIManager GoHomeClicked", "terrain2 OnTriggerExit TerrainBGWatchdog");
        Assert.Equal(100f, Find("terrain2").transform.position.z);

        Play("UIManager PlayClicked");
        Assert.Equal(0f, Find("terrain1").transform.position.z);
    }

    [Fact]
    public void EncryptionRoundTrips() {
        DESEncryption des = new DESEncryption();
        string plain;
        Assert.True(des.TryDecrypt(des.Encrypt("12345", "pw"), "pw", out plain));
        Assert.Equal("12345", plain);
    }

    [Fact]
    public void DecryptionFailsCleanlyOnAWrongPasswordOrEmptyInput() {
        DESEncryption des = new DESEncryption();
        string plain;
        // A fixed Base64 ciphertext tried with this password must fail without throwing and leave
        // the output empty; empty input fails the same way.
        Assert.False(des.TryDecrypt("H5Vh4R+sIMuBPspr2rWG0w==", "bad", out plain));
        Assert.Equal(string.Empty, plain);
        Assert.False(des.TryDecrypt(string.Empty, "pw", out plain));
        Assert.Equal(string.Empty, plain);
        // An empty password is refused with ArgumentNullException on encrypting.
        Assert.Throws<ArgumentNullException>(() => des.Encrypt("12345", string.Empty));
    }
}
