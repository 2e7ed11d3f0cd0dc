/*
 * Checks what a fresh launch shows and what a relaunch keeps. The first run opens the main menu on
 * level 0 with 25 crystals and Google Play connected. A skipped tutorial brings back level 1 when
 * Launch reloads the scene from the same prefs folder.
 */
using UnityEngine;
using Xunit;

public class LaunchTests
{
    [Fact]
    public void FirstLaunchOpensTheMainMenuOnTheTutorialAndSignsIn()
    {
        Game game = new Game();
        Assert.True(game.Open("MainMenu"));
        Assert.Equal("25", game.Label("CrysMenuCrysLabel"));
        Assert.Equal("x1", game.Label("MainMenuScore"));
        Assert.Equal(0, game.ec.level);
        Assert.Equal("28", game.Label("CubesLeftLabel"));
        Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.State);
        Assert.Empty(Host.Errors);

        // On a taller phone the camera flies in to the same place, its view as on the tallest one it knows.
        Screen.height = 2340;
        try {
            game = new Game();
            Assert.Equal(16.6f, game.ec.Camera.transform.position.y, 3);
            Assert.Equal(10.5f, game.ec.Camera.thiscam.orthographicSize);
        } finally {
            // This is in finally so that a failed assertion does not leave the taller screen
            // height set for the tests that follow.
            Screen.height = 1920;
        }
    }

    [Fact]
    public void SkippingTheTutorialIsKeptForTheNextLaunch()
    {
        Game game = new Game();
        game.ec.UISkipTutorial();
        Host.Advance(2);
        game.Launch();
        Assert.Equal(1, game.ec.level);
        Assert.False(game.ec.isTutorial);
        Assert.Empty(Host.Errors);
    }
}
