// The start of Tringle: does the host's part as Unity would. It builds the scene, starts it, lets the
// intro run, then reads one command a line from standard input and prints what the screen shows:
//   click Component.Method [argument]   a button's onClick, e.g. click EventController.UIPlayButton
//   wait SECONDS                        game time passes
//   swipe DX DY                         a swipe on the touch screen
//   back                                the phone's back key
//   pause / resume                      the app goes to the background and comes back
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs the game headless: it prints the screen as text after start-up and after each command that
/// is understood, and prints the command list instead after one that is not.
/// </summary>
public static class Program
{
    /// <summary>
    /// Scene objects reported on the "Open:" line, in this order, when they are active in the
    /// hierarchy.
    /// </summary>
    static readonly string[] menus = {
        "MainMenu", "GameMenu", "PauseMenu", "ShopMenu", "PremiumStore", "GameOverMenu", "FinishMenu",
        "TutorialMenu", "tutorialFinishButton", "RewardTutorialPopUpMenu", "RewardPopUpMenu", "BewareSeekingPopupMenu",
        "NotEnoughPopUpMenu", "MainPopUp", "PopUpTaskMenu", "LevelLabelObject" };
    /// <summary>
    /// Scene objects whose position is printed after the robot's, each on its own line, while they
    /// are themselves active.
    /// </summary>
    static readonly string[] movers = {
        "EnemyType1", "EnemyType2", "EnemyType3", "SeekingEnemy", "Bonus", "ExtraLife", "ExtraCrys",
        "LeftLiftPlatform1", "LeftLiftPlatform2", "LeftLiftPlatform3", "LeftLiftPlatform4", "RightLiftPlatform1",
        "RightLiftPlatform2", "RightLiftPlatform3", "RightLiftPlatform4", "Left_button_platform", "Right_button_platform" };

    /// <summary>
    /// Set once in Main before any command runs; Click, Label, Show, Place and Pyramid all read the
    /// scene through it.
    /// </summary>
    static TringleScene scene;

    public static void Main()
    {
        scene = TringleScene.Load(Application.persistentDataPath);
        // Three seconds of game time pass before the first screen is printed.
        Host.Advance(3);
        Show();
        string line;
        // Reading stops at the end of input or as soon as the game has quit by itself.
        while (!Host.quitting && (line = Console.ReadLine()) != null) {
            // Extra spaces give no empty words, so "wait  2" still reads as two words; a blank
            // line gives none and is skipped without an echo.
            string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            Console.WriteLine("> " + line.Trim());
            // A command that Run rejects prints the command list and leaves the screen unprinted.
            if (!Run(words)) {
                Console.WriteLine("Commands: click Component.Method [argument], wait SECONDS, swipe DX DY, back, pause, resume");
                continue;
            }
            Show();
        }
        // At the end of input the host quits the app, unless the game has already done so.
        if (!Host.quitting) Application.Quit();
    }

    /// <summary>
    /// Returns false for an unknown command, a missing or unreadable number, or a click that Click
    /// rejects.
    /// </summary>
    static bool Run(string[] words)
    {
        switch (words[0]) {
            case "click":
                return words.Length >= 2 && Click(words[1], words.Length > 2 ? words[2] : null);
            case "wait":
                float seconds;
                // Invariant culture, so "0.5" reads as half a second in any locale, while "0,5"
                // fails and gives the command list.
                if (words.Length < 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) return false;
                Host.Advance(seconds);
                return true;
            case "swipe":
                float dx, dy;
                if (words.Length < 3 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out dx)
                    || !float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out dy)) return false;
                Host.Swipe(dx, dy);
                // A tenth of a second of game time follows the swipe before the screen is printed.
                Host.Advance(0.1f);
                return true;
            case "back":
                Host.PressKey(KeyCode.Escape);
                // One frame runs after the key press, so the game gets a frame in which to read
                // it.
                Host.Frame();
                return true;
            case "pause":
                Host.SendApplicationPause(true);
                return true;
            case "resume":
                Host.SendApplicationPause(false);
                return true;
        }
        return false;
    }

    // A button's onClick, while the button shows: the method of the scene's component that it calls, with its argument.
    static bool Click(string target, string argument)
    {
        // "EventController.UIPlayButton" gives the component name "EventController" and the method
        // "UIPlayButton".
        string[] parts = target.Split('.');
        string places;
        // The button's entry names one or more places separated by spaces; the click goes through
        // only if at least one of them is active in the hierarchy, otherwise the component stays
        // null.
        Component component = TringleScene.buttons.TryGetValue(target, out places)
            && places.Split(' ').Any(place => scene.Get(place).activeInHierarchy) ? scene.Find(parts[0]) : null;
        // The first public method of that name (inherited ones included) with no parameter when no
        // argument is given, or with exactly one when one is.
        MethodInfo method = component == null ? null : component.GetType().GetMethods()
            .FirstOrDefault(m => m.Name == parts[1] && m.GetParameters().Length == (argument == null ? 0 : 1));
        // An unknown target, a button not showing and a method of the wrong arity all end here
        // with the same message.
        if (method == null) {
            Console.WriteLine("No button " + target + (argument == null ? "" : " taking an argument"));
            return false;
        }
        try {
            // The text argument is converted to the parameter's type in invariant culture, e.g.
            // "3" becomes the int 3 for an int parameter.
            method.Invoke(component, argument == null ? null
                : new[] { Convert.ChangeType(argument, method.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) });
        } catch (Exception e) when (e is FormatException || e is OverflowException) {
            Console.WriteLine("Bad argument " + argument + " for " + target);
            return false;
        } catch (TargetInvocationException e) {
            UnityEngine.Debug.LogException(e.InnerException);
        }
        Host.Frame();
        return true;
    }

    /// <summary>
    /// Text of the Text component on the named scene object.
    /// </summary>
    static string Label(string name) { return scene.Get(name).GetComponent<Text>().text; }

    static void Show()
    {
        EventController ec = scene.eCtrl;
        StringBuilder screen = new StringBuilder();
        // Lists every entry of menus that is active in the hierarchy, joined with commas; with
        // none open, the line reads just "Open: ".
        screen.AppendLine("Open: " + string.Join(", ", menus.Where(m => scene.Get(m).activeInHierarchy)));
        // The multiplier figure is read from the MainMenuScore label; the combo part is added only
        // while the combo object is active and its text is not empty.
        screen.AppendLine(string.Format("{0} | lives {1} | score {2} | cubes left {3} | crystals {4} | multiplier {5}{6}",
            Label("LevelNameGameMenu"), Label("GameMenulivesLabel"), Label("playerScoreLabel"), Label("CubesLeftLabel"),
            Label("CrysMenuCrysLabel"), Label("MainMenuScore"), ec.combotextobject.activeSelf && ec.combotext.text != "" ? " | combo " + ec.combotext.text : ""));
        // Splitting on white space and joining with single spaces puts a multi-line tutorial text
        // on one line.
        if (ec.TutorialMenu.activeSelf) screen.AppendLine("Tutorial: " + string.Join(" ", ec.tutorialSubHeader.text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries)));
        // Sound and music are reported as on when their on-button is the one showing.
        if (ec.MainMenu.activeSelf || ec.PauseMenu.activeSelf)
            screen.AppendLine("Sound " + (ec.SoundOnButton.activeSelf ? "on" : "off") + ", music " + (ec.MusicOnButton.activeSelf ? "on" : "off"));
        // Skills are listed only while the regular store is open inside the shop.
        if (ec.ShopMenu.activeSelf && ec.RegularStore.activeSelf)
            screen.AppendLine("Shop: bonus drop rate " + Skill(ec.BDRcurrentValue, ec.BDRMaxLabel, ec.BDRPriceText)
                + ", bonus stop time " + Skill(ec.BSTcurrentValue, ec.BSTMaxLabel, ec.BSTPriceText)
                + ", player speed " + Skill(ec.PSpeedcurrentValue, ec.PSpeedMaxLabel, ec.PSpeedPriceText)
                + ", max lives " + Skill(ec.MaxLivescurrentValue, ec.MaxLivesMaxLabel, ec.MaxLivesPriceText));
        if (ec.PremiumStore.activeSelf)
            screen.AppendLine(string.Format("Premium store: 300 crystals {0}, 1000 crystals {1}, 3000 crystals {2}, no ads {3}",
                ec.Price1.text, ec.Price2.text, ec.Price3.text, ec.noadsbutton.activeSelf ? ec.PriceNoAds.text : "bought"));
        if (ec.GameOverMenu.activeSelf)
            screen.AppendLine(string.Format("Game over: crystals won {0}, replay costs {1}, video {2}{3}",
                ec.RewardedVideoCrysLabel.text, ec.ReplayCostCrysLabel.text, ec.RewardedVideoButton.activeInHierarchy ? "offered" : "not offered",
                ec.ContinueBlock.activeSelf ? ", continue offered" : ""));
        if (ec.FinishMenu.activeSelf) screen.AppendLine("Finish: crystals won " + ec.FinishMenuCrysAddedLabel.text);
        screen.AppendLine("Robot " + Place(scene.player.transform.position));
        if (ec.bonusstoptimeenabled) screen.AppendLine("Enemies frozen");
        if (ec.ExtraCrysLabelObject.activeSelf) screen.AppendLine("Extra crystals " + ec.ExtraCrysText.text);
        // activeSelf is used here, so an object that is itself active is printed even when its
        // parent is inactive.
        foreach (string name in movers.Where(m => scene.Get(m).activeSelf))
            screen.AppendLine(name + " " + Place(scene.Get(name).transform.position));
        screen.Append(Pyramid());
        Console.Write(screen.ToString());
    }

    static string Skill(int value, GameObject maxLabel, Text price)
    {
        // E.g. value 3 with the max label hidden and price text "500" gives "3 (next 500)".
        return value + " " + (maxLabel.activeSelf ? "(max)" : "(next " + price.text + ")");
    }

    // On which cube's top or side a position is, if any.
    static string Place(Vector3 p)
    {
        string[] places = { "on cube", "on the left side of cube", "on the right side of cube" };
        // In order: one unit above a cube's centre is its top, one unit toward negative x its left
        // side, one unit toward negative z its right side.
        Vector3[] offsets = { Vector3.up, new Vector3(-1, 0, 0), new Vector3(0, 0, -1) };
        // Tops are tried before sides, and each face against all 28 cubes with a + b ≤ 6; the
        // first exact match wins, and a position matching none prints as "at" and its coordinates.
        for (int i = 0; i < 3; i++)
            for (int a = 0; a <= 6; a++)
                for (int b = 0; a + b <= 6; b++)
                    if (p == TringleScene.Centre(a, b) + offsets[i]) return string.Format("{0} ({1},{2}) {3}", places[i], a, b, p);
        return "at " + p;
    }

    // Each cube's upper face: . not coloured, 1 coloured once, 2 twice; rows from the top, left edge first.
    static string Pyramid()
    {
        StringBuilder rows = new StringBuilder();
        // Seven rows, row r holding r + 1 cubes; the indent of 8 − r spaces, with two characters
        // per cube, centres the rows.
        for (int row = 0; row <= 6; row++) {
            rows.Append(new string(' ', 8 - row));
            for (int b = 0; b <= row; b++) {
                // Along row r the cube indices sum to r, so b = 0 gives cubeAt[r, 0] and b = r
                // gives cubeAt[0, r].
                Transform cube = scene.cubeAt[row - b, b].transform;
                // The upper face is the child whose position is highest in y.
                Transform up = Enumerable.Range(0, cube.childCount).Select(cube.GetChild).OrderBy(f => -f.position.y).First();
                string material = up.GetComponent<Renderer>().material == null ? "" : up.GetComponent<Renderer>().material.name;
                // A missing material or any material other than these two prints as ".".
                rows.Append(material == "Change_color2" ? "2 " : material == "Change_color" ? "1 " : ". ");
            }
            rows.AppendLine();
        }
        return rows.ToString();
    }
}
