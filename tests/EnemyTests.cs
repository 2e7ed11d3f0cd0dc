/*
 * Drives whole level scenes through the Game helper and checks what the enemies, pickups, lifts
 * and button platforms do to the robot, the score and the labels. Each test builds its own level,
 * then moves the robot or steps the Host: Host.Frame runs one frame of 1/45 s, and Host.Advance
 * runs the given seconds as that many frames, rounded, so a time in an assertion holds to within
 * about a frame. Some frame-by-frame waits carry a cap on Time.time, so a failure ends the loop
 * instead of hanging. Most tests end by requiring Host.Errors to be empty, so any error or
 * exception a script logs during the run fails them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests
{
    /// <summary>
    /// The place on top of cube (a, b), its centre raised one unit; the robot's and the seeking
    /// enemy's positions are compared with it.
    /// </summary>
    static Vector3 TopOf(int a, int b) { return TringleScene.Centre(a, b) + Vector3.up; }

    // The cube (a, b) whose place, offset from its centre, is the position; null if none.
    static bool OnPlace(Vector3 p, Vector3 offset)
    {
        // Walks all 28 cubes of the triangle a + b ≤ 6 (7 + 6 + … + 1) and gives true only on an
        // exact match with a centre plus the offset; it yields no cube, only whether one fits.
        for (int a = 0; a <= 6; a++)
            for (int b = 0; a + b <= 6; b++)
                if (p == TringleScene.Centre(a, b) + offset) return true;
        return false;
    }

    /// <summary>
    /// Runs 30 s of game time frame by frame (1350 frames of 1/45 s) with the robot's collider off,
    /// noting when each simple enemy first becomes active and where it stands still.
    /// </summary>
    [Fact]
    public void SimpleEnemiesComeInWavesWalkTheirSidesAndFallOff()
    {
        Game game = Game.AtLevel(1, false);
        game.player.collid.enabled = false;
        string[] names = { "EnemyType1", "EnemyType2", "EnemyType3" };
        Vector3[] sides = { Vector3.up, new Vector3(-1, 0, 0), new Vector3(0, 0, -1) };
        float[] came = new float[3];
        List<Vector3>[] rests = { new List<Vector3>(), new List<Vector3>(), new List<Vector3>() };
        Vector3[] last = new Vector3[3];
        float start = Time.time;
        while (Time.time - start < 30) {
            Host.Frame();
            for (int i = 0; i < 3; i++) {
                GameObject enemy = game.Get(names[i]);
                if (!enemy.activeSelf) continue;
                // came stays 0 until the enemy shows; the first check is at least one frame past
                // start, so a real arrival is never 0.
                if (came[i] == 0) came[i] = Time.time - start;
                Vector3 p = enemy.transform.position;
                // A position equal to last frame's is a rest; each distinct rest is kept once, in
                // the order first reached, so the list traces the walk across the cubes.
                if (p == last[i] && (rests[i].Count == 0 || rests[i][rests[i].Count - 1] != p) && rests[i].Count(r => r == p) == 0) rests[i].Add(p);
                last[i] = p;
            }
        }
        // The first wave comes 3.5 to 3.7 s in and the next ones about 4.5 s apart; 0.1 s either
        // way is four and a half frames.
        Assert.InRange(came[0], 3.5f, 3.7f);
        Assert.InRange(came[1] - came[0], 4.4f, 4.6f);
        Assert.InRange(came[2] - came[1], 4.4f, 4.6f);
        for (int i = 0; i < 3; i++) {
            Assert.True(rests[i].Count >= 6, names[i] + " rested on " + rests[i].Count + " places");
            // Each enemy keeps to its own face: EnemyType1 one unit above cube centres, EnemyType2
            // one unit towards −x, EnemyType3 one unit towards −z.
            Assert.All(rests[i].Take(6), p => Assert.True(OnPlace(p, sides[i]), names[i] + " off its side at " + p));
        }
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void EachKindOfSimpleEnemyKnocksOutAnother()
    {
        // Each row is hitter then victim, a cycle: 2 knocks out 1, 3 knocks out 2, 1 knocks out 3;
        // a fresh level is built for each pair.
        string[,] hits = { { "EnemyType2", "EnemyType1" }, { "EnemyType3", "EnemyType2" }, { "EnemyType1", "EnemyType3" } };
        for (int i = 0; i < 3; i++) {
            Game game = Game.AtLevel(1);
            game.player.collid.enabled = false;
            GameObject hitter = game.Get(hits[i, 0]), victim = game.Get(hits[i, 1]);
            hitter.SetActive(true);
            victim.SetActive(true);
            Host.Advance(1.8f);
            // The hitter is put exactly onto the victim, so the physics step inside the next
            // Host.Frame sees them touch.
            hitter.transform.position = victim.transform.position;
            Host.Frame();
            // The victim's collider goes off on that same frame, and the victim is deactivated
            // within 1.1 s more while the hitter stays.
            Assert.False(victim.GetComponent<CapsuleCollider>().enabled);
            Host.Advance(1.1f);
            Assert.False(victim.activeSelf);
            Assert.True(hitter.activeSelf);
        }
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void StoppingTheLevelCancelsTheNextWave()
    {
        Game game = Game.AtLevel(1, false);
        game.player.collid.enabled = false;
        // 13 s is 585 frames, past the three waves the first test sees (about 3.6, 8.1 and 12.6
        // s), so the next wave is pending as an Invoke when the level is left through the pause
        // menu.
        Host.Advance(13);
        Assert.True(game.ec.IsInvoking("LaunchSimpleEnemiesFunction"));
        game.ec.UIGamemenuPauseButton();
        game.ec.UIBacktoMainMenu("PauseMenu");
        Assert.False(game.ec.IsInvoking("LaunchSimpleEnemiesFunction"));
    }

    [Fact]
    public void TheSeekingEnemyChasesTheRobotAndComesBackAfterItFalls()
    {
        Game game = Game.SeekingLevel(3);
        GameObject seeking = game.Get("SeekingEnemy");
        while (seeking.transform.position != TopOf(3, 3)) Host.Frame();
        // Measured once the seeking enemy stands on top of cube (3, 3); each 1.05 s step must
        // shrink the distance until a life is lost, and the 30 s cap ends the loop if none is.
        float distance = (seeking.transform.position - game.player.transform.position).magnitude;
        while (game.ec.lives == 3 && Time.time < 30) {
            Host.Advance(1.05f);
            float now = (seeking.transform.position - game.player.transform.position).magnitude;
            Assert.True(now < distance || game.ec.lives < 3);
            distance = now;
        }
        // Three lives less one. The seeking enemy is gone the next frame, stays away for at least
        // 105 s and is back within 2 s more, so its return lies between about 105 and 107 s after
        // the robot's fall.
        Assert.Equal(2, (int)game.ec.lives);
        Host.Frame();
        Assert.False(seeking.activeSelf);
        Host.Advance(105);
        Assert.False(seeking.activeSelf);
        Host.Advance(2);
        Assert.True(seeking.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheSeekingEnemyIsIntroducedOnceByAPopupThatStopsTime()
    {
        Game game = Game.AtLevel(2);
        // On level 2 the popup is open 0.6 s in with time stopped; closing it restores scale 1,
        // and on a second launch of the level it stays closed.
        Host.Advance(0.6f);
        Assert.True(game.Open("BewareSeekingPopupMenu"));
        Assert.Equal(0, Time.timeScale);
        game.ec.UIPopUpBewareSeekingPopupClose();
        Assert.Equal(1, Time.timeScale);
        game.Launch();
        game.Play();
        Host.Advance(0.6f);
        Assert.False(game.Open("BewareSeekingPopupMenu"));
    }

    [Fact]
    public void LosingTheLastLifeOpensGameOver()
    {
        Game game = Game.SeekingLevel(2);
        while (game.ec.lives == 2 && Time.time < 30) Host.Frame();
        // With two lives, the first loss puts the robot back on top of cube (0, 0) and shows 1 in
        // the lives label; its body is hidden by 0.3 s and shown again by 2.3 s, with the extra
        // life already out.
        Assert.Equal(1, (int)game.ec.lives);
        Assert.Equal(TopOf(0, 0), game.player.transform.position);
        Assert.Equal("1", game.Label("GameMenulivesLabel"));
        Host.Advance(0.3f);
        Assert.False(game.player.Body.activeSelf);
        Host.Advance(2);
        Assert.True(game.player.Body.activeSelf);
        Assert.True(game.Get("ExtraLife").activeSelf);
        while (game.ec.lives == 1 && Time.time < 150) Host.Frame();
        Host.Frame();
        // One frame after the last life goes, the game over menu is open in place of the game
        // menu, a replay costs 20 and time is stopped.
        Assert.True(game.Open("GameOverMenu"));
        Assert.False(game.Open("GameMenu"));
        Assert.Equal("20", game.ec.ReplayCostCrysLabel.text);
        Assert.Equal("0", game.ec.RewardedVideoCrysLabel.text);
        Assert.Equal(0, Time.timeScale);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheExtraLifeSentAfterALostLifeGivesOneBack()
    {
        Game game = Game.SeekingLevel(2);
        while (game.ec.lives == 2 && Time.time < 30) Host.Frame();
        Host.Advance(2.5f);
        Vector3 life = game.Get("ExtraLife").transform.position;
        // The pickup's position gives the moves from cube (0, 0), where the robot respawned: a =
        // round(18 − x) down and b = round(6 − z) right; x = 15, z = 4 gives 3 down and 2 right.
        int a = (int)Math.Round(18 - life.x), b = (int)Math.Round(6 - life.z);
        game.Move("down", a);
        game.Move("right", b);
        Assert.Equal(2, (int)game.ec.lives);
        Assert.False(game.Get("ExtraLife").activeSelf);
    }

    [Fact]
    public void TheExtraCrystalComesAtEachSeventhCubeAndGivesCrystals()
    {
        Game game = Game.AtLevel(1);
        game.Move("down", 6);
        // Six moves down leave 21 cubes, and within 1 s the extra crystal is out.
        Assert.Equal("21", game.Label("CubesLeftLabel"));
        Host.Advance(1);
        Assert.True(game.Get("ExtraCrys").activeSelf);
        Vector3 crystal = game.Get("ExtraCrys").transform.position;
        int a = (int)Math.Round(18 - crystal.x), b = (int)Math.Round(6 - crystal.z);
        // After six moves down the robot is at a = 6, so 6 − a moves up and b right reach the
        // crystal; a crystal at x = 15 gives 3 moves up.
        game.Move("up", 6 - a);
        game.Move("right", b);
        Assert.False(game.Get("ExtraCrys").activeSelf);
        // The crystal adds 5, shown as "+ 5" in a label object that is hidden again within 2.5 s.
        Assert.Equal(5, (int)game.ec.crysAdded);
        Assert.Equal("+ 5", game.ec.ExtraCrysText.text);
        Assert.True(game.Get("ExtraCrysLabelObject").activeSelf);
        Host.Advance(2.5f);
        Assert.False(game.Get("ExtraCrysLabelObject").activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheBonusFreezesTheEnemiesForTheStopTimeAndScores()
    {
        Game game = Game.AtLevel(1, false, ("BDRcurrentValue", 1));
        game.Move("right");
        game.Move("up");
        while (!game.Get("Bonus").activeSelf) Host.Frame();
        while (game.ec.SimpleEnemyMaterial1.color != game.ec.FreezeColor) Host.Frame();
        // By the frame the first enemy material takes the freeze colour the score already reads
        // 50, and the bonus is gone a frame later.
        Assert.Equal("50", game.Label("playerScoreLabel"));
        Host.Frame();
        Assert.False(game.Get("Bonus").activeSelf);
        Vector3 frozen = game.Get("EnemyType1").transform.position;
        // EnemyType1 holds still for at least 3.9 s, and by 5.4 s its material is normal again and
        // it has moved, so the freeze ends between the two.
        Host.Advance(3.9f);
        Assert.Equal(frozen, game.Get("EnemyType1").transform.position);
        Host.Advance(1.5f);
        Assert.Equal(game.ec.NormalColor, game.ec.SimpleEnemyMaterial1.color);
        Assert.NotEqual(frozen, game.Get("EnemyType1").transform.position);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheBonusColoursTheCubesItLandsOn()
    {
        Game game = Game.AtLevel(1, true, ("BDRcurrentValue", 1));
        game.Move("down");
        game.Move("left");
        Assert.Equal("26", game.Label("CubesLeftLabel"));
        while (game.Get("Bonus").transform.position != TopOf(1, 1)) Host.Frame();
        // One frame after the bonus reaches the top of cube (1, 1), cubes (0, 1) and (1, 1) both
        // carry the Change_color material and the count drops by two, 26 to 24.
        Host.Frame();
        Assert.Same(game.ec.Change_color, game.scene.cubeAt[0, 1].transform.GetChild(0).GetComponent<Renderer>().material);
        Assert.Same(game.ec.Change_color, game.scene.cubeAt[1, 1].transform.GetChild(0).GetComponent<Renderer>().material);
        Assert.Equal("24", game.Label("CubesLeftLabel"));
    }

    [Fact]
    public void ALiftTakesTheRobotUpAndTheSeekingEnemyFalls()
    {
        Game game = Game.AtLevel(4);
        game.Move("down", 5);
        int score = int.Parse(game.Label("playerScoreLabel"));
        Assert.True(game.Get("SeekingEnemy").activeSelf);
        // After five moves down, a left move scores 200 within 0.5 s and the seeking enemy falls;
        // 7 s later the robot is on top of cube (0, 0) and LeftLiftPlatform4 is inactive.
        game.player.ButtonInput("left");
        Host.Advance(0.5f);
        Assert.Equal(score + 200, int.Parse(game.Label("playerScoreLabel")));
        Assert.False(game.Get("SeekingEnemy").activeSelf);
        Host.Advance(7);
        Assert.Equal(TopOf(0, 0), game.player.transform.position);
        Assert.False(game.Get("LeftLiftPlatform4").activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AButtonPlatformTurnsThePyramidAndTheOtherPlatformRises()
    {
        Game game = Game.AtLevel(2, true, ("seekingtutorialcount", 1));
        Host.Advance(1);
        game.Move("right", 3);
        int score = int.Parse(game.Label("playerScoreLabel"));
        // After 1 s and three moves right, an up move scores 100 within 3 s.
        game.player.ButtonInput("up");
        Host.Advance(3);
        Assert.Equal(score + 100, int.Parse(game.Label("playerScoreLabel")));
        // All 28 cubes must have their third child exactly 0.5 above the cube itself.
        for (int n = 1; n <= 28; n++) {
            Transform cube = game.scene.cubes[n].transform;
            Assert.Equal(cube.position + new Vector3(0, 0.5f, 0), cube.GetChild(2).position);
        }
        // 5 s later the robot stands on top of cube (0, 3), the right platform is inactive and the
        // left one sits at (15, 3.5, 7.75).
        Host.Advance(5);
        Assert.Equal(TopOf(0, 3), game.player.transform.position);
        Assert.False(game.Get("Right_button_platform").activeSelf);
        Assert.Equal(new Vector3(15, 3.5f, 7.75f), game.Get("Left_button_platform").transform.position);
        Assert.Empty(Host.Errors);
    }
}
