/*
 * Plays levels through the Game helpers and checks positions, colours, counts, score and the flow
 * between levels. A cube's colour state is read from its top face's renderer material and compared
 * by reference with the materials EventController holds. Where the robot stands is checked as
 * TringleScene.Centre of a cube plus one unit up. Game.Move waits 26 frames per hop, so each
 * assertion after a move sees the landing already made.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PlayTests
{
    /// <summary>
    /// Row a and place b in cubeAt. Child 0 of a cube is its top face, and child 1 is its left
    /// side.
    /// </summary>
    static Material TopOf(Game game, int a, int b)
    {
        return game.scene.cubeAt[a, b].transform.GetChild(0).GetComponent<Renderer>().material;
    }

    [Fact]
    public void PlayStartsTheSavedLevelWithItsPlatformsAndEnemies()
    {
        // On its own timing, level 4 shows 83 cubes and both button platforms. By 2.6 s the lifts
        // are in place and the seeking enemy is out, and the first simple enemy follows within 1.5
        // s more.
        Game game = Game.AtLevel(4, false);
        Assert.True(game.Open("GameMenu"));
        Assert.True(game.Open("LevelLabelObject"));
        Assert.Equal("Level 4", game.Label("LevelNameGameMenu"));
        Assert.Equal("83", game.Label("CubesLeftLabel"));
        Host.Advance(2.6f);
        Assert.Equal(new Vector3(15, 3.5f, 7.75f), game.Get("Left_button_platform").transform.position);
        Assert.Equal(new Vector3(19.75f, 3.5f, 3), game.Get("Right_button_platform").transform.position);
        Assert.Equal(new Vector3(14, 2.5f, 7.75f), game.Get("LeftLiftPlatform3").transform.position);
        Assert.Equal(new Vector3(19.75f, 1.5f, 1), game.Get("RightLiftPlatform4").transform.position);
        Assert.False(game.Get("LeftLiftPlatform1").activeSelf);
        Assert.True(game.Get("SeekingEnemy").activeSelf);
        Host.Advance(1.5f);
        Assert.True(game.Get("EnemyType1").activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheRobotHopsOnInItsDirectionAndStaysOnThePyramid()
    {
        Game game = new Game();
        game.ec.UIPlayButton();
        Host.Advance(2.5f);
        // A swipe right and down puts the robot on cube (0, 1) after 27 frames, with its limbs
        // turned in the hop animation.
        Host.Swipe(200, -200);
        for (int i = 0; i < 27; i++) Host.Frame();
        Assert.Equal(TringleScene.Centre(0, 1) + Vector3.up, game.player.transform.position);
        foreach (string part in new[] { "Head", "RightHand", "LeftHand", "RightLeg", "LeftLeg" })
            Assert.NotEqual(Vector3.zero, game.Get(part).transform.localEulerAngles);
        // A hop up from there is refused and the robot stays in place. Six hops' worth of frames
        // down from (1, 1) end at (5, 1), where the pyramid stops it.
        game.Move("up");
        Assert.Equal(TringleScene.Centre(0, 1) + Vector3.up, game.player.transform.position);
        game.Move("down");
        // Only the arrow for the last direction taken is lit.
        Assert.True(game.Get("downArrowOn").activeSelf);
        Assert.False(game.Get("rightArrowOn").activeSelf);
        Assert.Equal(TringleScene.Centre(1, 1) + Vector3.up, game.player.transform.position);
        game.Move("down", 6);
        Assert.Equal(TringleScene.Centre(5, 1) + Vector3.up, game.player.transform.position);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void LandingColoursTheTopsWithScoreAndComboUntilAColouredOneBreaksIt()
    {
        Game game = Game.AtLevel(1);
        // Level 1 needs one landing per cube and the robot starts on the top cube, so 27 of the 28
        // are left.
        Assert.Equal("27", game.Label("CubesLeftLabel"));
        Host.Advance(3);
        // Three hops down colour three new tops (24 left), and the combo and score both read 4.
        game.Move("down", 3);
        Assert.Equal("24", game.Label("CubesLeftLabel"));
        Assert.Equal("x4", game.ec.combotext.text);
        Assert.Equal("4", game.Label("playerScoreLabel"));
        // Cube (3, 0), the last one landed on, has the changed colour, while (4, 0) still has the
        // plain top. The side faces keep their own material.
        Assert.Same(game.ec.Change_color, TopOf(game, 3, 0));
        Assert.Same(game.ec.top, TopOf(game, 4, 0));
        Assert.Same(game.ec.left_side, game.scene.cubeAt[3, 0].transform.GetChild(1).GetComponent<Renderer>().material);
        // Landing on a cube that is already coloured changes no count and ends the combo, whose
        // text is cleared and hidden.
        game.Move("up");
        Assert.Equal("24", game.Label("CubesLeftLabel"));
        Assert.False(game.ec.combotextobject.activeSelf);
        Assert.Equal("", game.ec.combotext.text);
    }

    [Fact]
    public void HarderLevelsTakeTwoLandingsAndTheHardestTurnsBackOnTheThird()
    {
        // Difficulty 2 at level 3, difficulty 3 at level 6: cube 1 is landed on at the start, then three more times.
        foreach (int level in new[] { 3, 6 }) {
            // At both difficulties, the first landing on (1, 0) gives Change_color, and the return
            // to (0, 0) gives Change_color2 and completes it (27 left).
            Game game = Game.AtLevel(level, false);
            Assert.Equal("28", game.Label("CubesLeftLabel"));
            game.Move("down");
            Assert.Same(game.ec.Change_color, TopOf(game, 1, 0));
            game.Move("up");
            Assert.Same(game.ec.Change_color2, TopOf(game, 0, 0));
            Assert.Equal("27", game.Label("CubesLeftLabel"));
            game.Move("down");
            game.Move("up");
            // At difficulty 2, the second landing on (1, 0) completes that cube (26 left) and (0,
            // 0) keeps Change_color2. At difficulty 3, the third landing turns (0, 0) back to
            // Change_color, so it no longer counts and the label stays 27.
            Assert.Same(level == 3 ? game.ec.Change_color2 : game.ec.Change_color, TopOf(game, 0, 0));
            Assert.Equal(level == 3 ? "26" : "27", game.Label("CubesLeftLabel"));
        }
    }

    [Fact]
    public void TheLastCubeStartsTheNextLevel()
    {
        Game game = Game.AtLevel(1);
        // ColourAllTops completes the remaining tops. 1.5 s later level 2 is in play with its
        // right button platform and the seeking enemy warning.
        game.ColourAllTops();
        Host.Advance(1.5f);
        Assert.Equal(2, game.ec.level);
        Assert.Equal("Level 2", game.Label("LevelNameGameMenu"));
        Assert.True(game.ec.GameIsOn);
        Assert.True(game.Get("Right_button_platform").activeSelf);
        Assert.True(game.Open("BewareSeekingPopupMenu"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void FinishingLevelSixRaisesTheMultiplierAndOpensTheFinishMenu()
    {
        Game game = Game.CompleteTheGame();
        Assert.True(game.Open("FinishMenu"));
        // 30 crystals won on top of 25 make 55. Finishing level 6 doubles the score multiplier and
        // saves the new enemy settings, and time stays stopped under the finish menu.
        Assert.Equal("30", game.ec.FinishMenuCrysAddedLabel.text);
        Assert.Equal(55, (int)game.ec.crystalls);
        Assert.Equal("x2", game.Label("MainMenuScore"));
        Assert.Equal("x2", game.Label("FinishScore"));
        Assert.Equal(2, PlayerPrefs.GetInt("scoreMultiplier"));
        Assert.Equal(1.025f, PlayerPrefs.GetFloat("enemyMultiplier"), 3);
        Assert.Equal(3, PlayerPrefs.GetInt("enemyFreqMultiplier"));
        Assert.Equal(0, Time.timeScale);

        // The crystals won are credited once: a Game Over in the next round adds nothing more.
        game.ec.UIFinishRestartButton();
        Host.Advance(1.5f);
        // After the restart, a single DecreaseLife ends the round, and the Game Over screen offers
        // 0 crystals for the video.
        game.ec.DecreaseLife();
        Host.Advance(0.1f);
        Assert.True(game.Open("GameOverMenu"));
        Assert.Equal("0", game.ec.RewardedVideoCrysLabel.text);
        Assert.Equal(55, (int)game.ec.crystalls);
    }

    [Fact]
    public void FinishMenuButtonsGoOnToALevelOrBackToTheMainMenu()
    {
        // Each button leaves the finish state, so each one gets its own completed game.
        Game game = Game.CompleteTheGame();
        // Going on after level 6 leads to level 2.
        game.ec.UIFinishNextLevel();
        Host.Advance(1.5f);
        Assert.Equal(2, game.ec.level);
        Assert.False(game.Open("FinishMenu"));

        game = Game.CompleteTheGame();
        // Restart begins level 1 again with the score reset to 0, and the replay button also
        // starts level 1 in play.
        game.ec.UIFinishRestartButton();
        Host.Advance(1.5f);
        Assert.Equal(1, game.ec.level);
        Assert.Equal("0", game.Label("playerScoreLabel"));
        Assert.True(game.ec.GameIsOn);

        game = Game.CompleteTheGame();
        game.ec.UIReplayFinishButton("FinishMenu");
        Host.Advance(1.5f);
        Assert.Equal(1, game.ec.level);
        Assert.False(game.Open("FinishMenu"));
        Assert.True(game.ec.GameIsOn);

        game = Game.CompleteTheGame();
        // Back to the main menu leaves the game stopped.
        game.ec.UIBacktoMainMenu("FinishMenu");
        Host.Advance(1.5f);
        Assert.True(game.Open("MainMenu"));
        Assert.False(game.Open("FinishMenu"));
        Assert.False(game.ec.GameIsOn);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheTutorialTextsFollowTheCubesLeftUntilTheRewardAndLevelOne()
    {
        Game game = new Game();
        game.ec.UIPlayButton();
        Host.Advance(2.5f);
        List<string> texts = new List<string>();
        bool enemyAt15 = false, liftsAt10 = false;
        // On every hop, the sub-header text is recorded only when it differs from the last one
        // recorded. The flags note whether the first simple enemy is out at 15 cubes left and the
        // left lift at 10.
        PlayerScript.MoveDownEvent note = () => {
            if (texts.Count == 0 || texts[texts.Count - 1] != game.ec.tutorialSubHeader.text) texts.Add(game.ec.tutorialSubHeader.text);
            enemyAt15 |= game.Label("CubesLeftLabel") == "15" && game.Get("EnemyType1").activeSelf;
            liftsAt10 |= game.Label("CubesLeftLabel") == "10" && game.Get("LeftLiftPlatform4").activeSelf;
        };
        PlayerScript.MoveD += note;
        PlayerScript.MoveR += () => note();
        PlayerScript.MoveUp += () => note();
        game.ColourAllTops();
        Localiz text = game.ec.localiz;
        // Five distinct texts appear in this order. Once the last top is coloured, text 9 shows
        // along with the finish button.
        Assert.Equal(new[] { text.TutorialText2, text.TutorialText6, text.TutorialText1, text.TutorialText4, text.TutorialText8 }, texts);
        Assert.True(enemyAt15);
        Assert.True(liftsAt10);
        Assert.Equal(text.TutorialText9, game.ec.tutorialSubHeader.text);
        Assert.True(game.Open("tutorialFinishButton"));

        // Finishing opens the reward popup. Taking the reward adds 25 crystals (25 to 50), starts
        // level 1 and saves it as the level.
        game.ec.UITutorialFinish();
        Assert.True(game.Open("RewardTutorialPopUpMenu"));
        game.ec.UIRewardTutorialPopUpMenu();
        Host.Advance(1.5f);
        Assert.Equal("50", game.Label("CrysMenuCrysLabel"));
        Assert.Equal(1, game.ec.level);
        Assert.Equal(1, PlayerPrefs.GetInt("level"));
        Assert.True(game.ec.GameIsOn);
        Assert.False(game.Open("tutorialFinishButton"));
        Assert.Empty(Host.Errors);
    }
}
