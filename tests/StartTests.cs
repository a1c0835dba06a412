/*
 * Checks that input lines drive the game: look prints an indented object tree, an unknown line is
 * answered with the current screen, and Escape leaves pause.
 */
using Xunit;

public class StartTests : GameTest {

    [Fact]
    public void InputLinesDriveTheGameAndAnUnknownLineIsAnswered() {
        string printed = Play("look", "Nothing Here", "UIManager PlayClicked", "UIManager PauseClicked", "key Escape");

        Assert.Contains("  UIManager\n    startPanel\n", printed);
        Assert.Contains("cannot use: Nothing Here\nscreen: MAIN_MENU\n", printed);
        Assert.Contains("screen: PAUSE\n", printed);
        Assert.Equal(UIManager.SCREEN_STATE.GAMEPLAY, Screen);
    }
}
