// The scene of Tringle, built in code as the Unity scene holds it: the objects that the scripts find or
// are handed, with their fields wired, their tags and their places; art is blank. The start (Program)
// and the tests load the game through it.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Build creates every object through Make or Plain, records it by name in named, and wires each
/// component's fields by hand. Fill then gives each remaining null public GameObject or Text field
/// a shared object named after the field, so it runs after the hand wiring it must not overwrite.
/// Load is the entry point: it builds, and calls Host.Load only after Build returns.
/// </summary>
public class TringleScene
{
    // Menus and popups that start hidden; every other plain object named after a field starts shown.
    static readonly HashSet<string> hiddenAtStart = new HashSet<string> {
        "MainMenu", "PauseMenu", "GameOverMenu", "ShopMenu", "GameMenu", "FinishMenu", "TutorialMenu",
        "RewardPopUpMenu", "RewardTutorialPopUpMenu", "BewareSeekingPopupMenu", "PopupMenuSeekingPart",
        "PopupMenuPlatformPart", "NotEnoughPopUpMenu", "MainPopUp", "PremiumStore", "PopUpTaskMenu",
        "premShopMainMenuButton", "GameInput", "BDRMaxLabel", "BSTMaxLabel",
        "PSpeedMaxLabel", "MaxLivesMaxLabel", "DebugConsole", "TutorialWait", "TutorialPlay", "TutorialSkip",
        "righthand", "lefthand", "uphand", "downhand", "LevelLabelObject", "combotextobject",
        "ExtraCrysLabelObject", "CanvasCrysObject", "tutorialFinishButton" };

    // The button objects that the game shows and hides, by the screen or block that holds them.
    static readonly Dictionary<string, string[]> inside = new Dictionary<string, string[]> {
        { "GameMenu", new[] { "PauseMenuButton", "GameInput" } },
        { "GameOverMenu", new[] { "ContinueBlock" } },
        { "ContinueBlock", new[] { "PayForReplayButton", "RewardedVideoButton", "LevelNameGOMenuContinueBlock" } },
        { "ShopMenu", new[] { "BDRUpgradeButton", "BSTUpgradeButton", "PSpeedUpgradeButton", "MaxLivesUpgradeButton" } },
        { "TutorialMenu", new[] { "tutorialFinishButton" } } };

    // What the scene's buttons call from their onClick, as Component.Method, with the objects those buttons sit on;
    // a tap reaches a button only while one of them shows, and reaches nothing else.
    public static readonly Dictionary<string, string> buttons = new Dictionary<string, string> {
        { "EventController.UIMainMenuOn", "MainMenu" }, { "EventController.UIMainMenuOff", "MainMenu" },
        { "EventController.UIPlayButton", "MainMenu" }, { "EventController.UIShopMenuOpen", "MainMenu PauseMenu FinishMenu" },
        { "EventController.UIShopMenuClose", "ShopMenu" }, { "EventController.UIPauseCloseButton", "PauseMenu" },
        { "EventController.UIGamemenuPauseButton", "PauseMenuButton" }, { "EventController.UIFinishNextLevel", "FinishMenu" },
        { "EventController.UIFinishCurrentLevel", "GameOverMenu" }, { "EventController.UIFinishRestartButton", "FinishMenu" },
        { "EventController.UIReplayFinishButton", "PauseMenu FinishMenu" },
        { "EventController.UIOpenPremiumStore", "MainMenu ShopMenu NotEnoughPopUpMenu MainPopUp" },
        { "EventController.UIClosePremiumStore", "PremiumStore" }, { "EventController.UIClosePopUp", "NotEnoughPopUpMenu" },
        { "EventController.UIMainClosePopUp", "MainPopUp" }, { "EventController.UIPopUpTaskMenuPopUpOpen", "PopUpTaskMenu" },
        { "EventController.UIPopUpTaskMenuPopUpClose", "PopUpTaskMenu" },
        { "EventController.UIPopUpBewareSeekingPopupClose", "BewareSeekingPopupMenu" }, { "EventController.UISkipTutorial", "TutorialMenu" },
        { "EventController.UITutorialFinish", "tutorialFinishButton" }, { "EventController.UIWatchForReplay", "RewardedVideoButton" },
        { "EventController.UIRewardPopUpMenuClose", "RewardPopUpMenu" },
        { "EventController.UIRewardTutorialPopUpMenu", "RewardTutorialPopUpMenu" }, { "EventController.UIPayForReplay", "PayForReplayButton" },
        { "EventController.UIBacktoMainMenu", "PauseMenu GameOverMenu FinishMenu" }, { "EventController.BuyBDrate", "BDRUpgradeButton" },
        { "EventController.BuyBST", "BSTUpgradeButton" }, { "EventController.BuyPspeed", "PSpeedUpgradeButton" },
        { "EventController.BuyMaxLives", "MaxLivesUpgradeButton" }, { "EventController.SwitchMusic", "MainMenu PauseMenu" },
        { "EventController.SwitchSfx", "MainMenu PauseMenu" }, { "EventController.ShowStetial", "GameOverMenu" },
        { "EventController.ShowAchievements", "MainMenu" }, { "EventController.ShowLeaderboard", "MainMenu" },
        { "EventController.ShareScreehshot", "GameOverMenu FinishMenu" }, { "EventController.OpenFacebook", "MainMenu" },
        { "EventController.RateApp", "MainMenu" }, { "PlayerScript.ButtonInput", "GameInput" },
        { "GameBillingManager.Purchase", "PremiumStore" } };

    /// <summary>
    /// Filled by Make and reused by Plain. A second Make under a name already present replaces the
    /// entry, and the earlier object stays in the scene but out of reach of Get and Find. Cube
    /// faces are made without Make and never appear here.
    /// </summary>
    readonly Dictionary<string, GameObject> named = new Dictionary<string, GameObject>();

    public EventController eCtrl;
    /// <summary>
    /// Set in BuildPlayer, which Build runs before BuildEnemies. The seeking enemy takes this
    /// reference, so swapping those two calls would hand it null.
    /// </summary>
    public PlayerScript player;
    // The pyramid's cubes by number (1..28), and by place [a, b].
    public readonly GameObject[] cubes = new GameObject[29];
    /// <summary>
    /// Filled only where a + b &lt;= 6, the row number; other entries stay null. cubes[0] is never
    /// set, so cubes[n] matches the cube numbers 1..28 used in the names and in
    /// CubeControllerScript's fields.
    /// </summary>
    public readonly GameObject[,] cubeAt = new GameObject[7, 7];

    // Starts afresh with PlayerPrefs in the folder, builds the scene and loads it as Unity would.
    public static TringleScene Load(string prefsFolder)
    {
        // Reset runs before anything is built, and Host.Load runs only once every object and field
        // is in place.
        Host.Reset(prefsFolder);
        TringleScene scene = new TringleScene();
        scene.Build();
        Host.Load();
        return scene;
    }

    // The centre of cube (a, b); a robot standing on it is one above.
    public static Vector3 Centre(int a, int b) { return new Vector3(18 - a, 6 - a - b, 6 - b); }

    /// <summary>
    /// Uses the dictionary indexer, so a name never made through Make or Plain throws
    /// KeyNotFoundException instead of returning null.
    /// </summary>
    public GameObject Get(string name) { return named[name]; }

    // The first component of the type, by its name, on the scene's named objects.
    public Component Find(string typeName)
    {
        // Compares only the short type name, so namespaces are ignored and base types do not
        // match. With several matches the result follows the dictionary's enumeration order, and
        // components on cube faces are never searched.
        foreach (GameObject go in named.Values)
            foreach (Component c in go.GetComponents<Component>())
                if (c.GetType().Name == typeName) return c;
        return null;
    }

    GameObject Make(string name, Transform parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        // worldPositionStays false keeps the child at local zero under its parent, which the later
        // localPosition settings build on.
        if (parent != null) go.transform.SetParent(parent, false);
        go.SetActive(active);
        named[name] = go;
        return go;
    }

    GameObject Make(string name, Vector3 position, string tag, bool active = true)
    {
        GameObject go = Make(name, null, active);
        go.transform.position = position;
        go.tag = tag;
        return go;
    }

    static T Add<T>(GameObject go) where T : Component, new() { return go.AddComponent<T>(); }

    /// <summary>
    /// Adds count separate AudioSource components to one object: five for the player, three per
    /// enemy and one for the bonus.
    /// </summary>
    static void Sounds(GameObject go, int count)
    {
        for (int i = 0; i < count; i++) go.AddComponent<AudioSource>();
    }

    /// <summary>
    /// One shape for the player, enemies, bonus and pickups: radius 0.1, height 1.
    /// </summary>
    static CapsuleCollider Capsule(GameObject go)
    {
        CapsuleCollider capsule = go.AddComponent<CapsuleCollider>();
        capsule.radius = 0.1f;
        capsule.height = 1f;
        return capsule;
    }

    // Plain objects for the GameObject and Text fields that are still empty, named as the fields,
    // shared between the components that name the same thing.
    void Fill(Component component)
    {
        // Only public instance fields are seen. Private and static fields, and fields of any other
        // type such as AudioSource or script references, stay as they are.
        foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
            // Fields already wired keep their value, which is why Fill(eCtrl) and Fill(localiz)
            // come last in Build and Fill(camera) follows the camera's own wiring.
            if (field.GetValue(component) != null) continue;
            if (field.FieldType == typeof(GameObject)) {
                // Plain returns the object already registered under the field's name, so
                // components with same-named fields end up pointing at one object.
                field.SetValue(component, Plain(field.Name));
            } else if (field.FieldType == typeof(Text)) {
                GameObject go = Plain(field.Name);
                // A GameObject field and a Text field of the same name share one object, and the
                // second reuses its Text instead of adding another.
                field.SetValue(component, go.GetComponent<Text>() ?? go.AddComponent<Text>());
            }
        }
    }

    GameObject Plain(string name)
    {
        GameObject go;
        // An existing entry wins, even one made with Make and an explicit active state. Only a new
        // object takes its starting visibility from hiddenAtStart, and it is made with no parent.
        return named.TryGetValue(name, out go) ? go : Make(name, null, !hiddenAtStart.Contains(name));
    }

    /// <summary>
    /// The order matters. eCtrl comes first because every builder wires into it. BuildPyramid
    /// precedes BuildPlatforms, which reads cubes, cubeAt and ExampleCube. BuildPlayer precedes
    /// BuildEnemies for the seeking enemy's player. BuildEnemies precedes BuildUI, whose crystal
    /// canvas targets ExtraCrysScript.
    /// </summary>
    void Build()
    {
        eCtrl = Add<EventController>(Make("EventController"));
        Localiz localiz = Add<Localiz>(Make("Localiz"));
        localiz.eCtrl = eCtrl;
        eCtrl.Localize = eCtrl.localiz = localiz;
        eCtrl.AudioMixer = new AudioMixer();
        // The restart sound is an AudioSource on the EventController object itself.
        eCtrl.LevelRestart = Add<AudioSource>(eCtrl.gameObject);
        BuildMaterials();
        BuildPyramid();
        BuildPlayer();
        BuildEnemies();
        BuildPlatforms();
        BuildUI();
        Add<EventSystem>(Make("EventSystem"));
        Add<GameBillingManager>(Make("GameBillingManager")).eCtrl = eCtrl;
        SavedGamesMan saves = Add<SavedGamesMan>(Make("SavedGamesMan"));
        saves.eCtrl = eCtrl;
        eCtrl.saveGamesManager = saves;
        GameObject background = Make("Background");
        // GradientScript.ChangeColor reads the Renderer on its own object to set _TopColor and
        // _BottomColor, so the renderer and the script must share this object.
        Add<MeshRenderer>(background).material = new Material("Gradient");
        eCtrl.Gradient = Add<GradientScript>(background);
        eCtrl.Gradient.eCtrl = eCtrl;
        Fill(eCtrl);
        Fill(localiz);
    }

    void BuildMaterials()
    {
        eCtrl.top = new Material("top");
        eCtrl.left_side = new Material("left_side");
        eCtrl.right_side = new Material("right_side");
        eCtrl.Change_color = new Material("Change_color");
        eCtrl.Change_color2 = new Material("Change_color2");
        eCtrl.Change_color3 = new Material("Change_color3");
        eCtrl.SimpleEnemyMaterial1 = new Material("SimpleEnemy");
        eCtrl.SimpleEnemyMaterial2 = new Material("SimpleEnemyLegs");
        eCtrl.EnemyMaterial1 = new Material("SeekingEnemy");
        eCtrl.EnemyHandsMaterial1 = new Material("SeekingEnemyHands");
        eCtrl.FreezeColor = new Color(0.4f, 0.8f, 1f);
        eCtrl.NormalColor = new Color(0.9f, 0.3f, 0.3f);
        eCtrl.NormalLegColor = new Color(0.5f, 0.2f, 0.2f);
        eCtrl.NormalSeekingColor = new Color(0.6f, 0.2f, 0.8f);
        eCtrl.NormalSeekingHandsColor = new Color(0.4f, 0.1f, 0.6f);
        // One place per level and world, 0..6; the colours are art, left blank.
        eCtrl.TopColor_array = new Color[7];
        eCtrl.BottomColor_array = new Color[7];
        eCtrl.leftside_color_array = new Color[7];
        eCtrl.rightside_color_array = new Color[7];
        eCtrl.topside_color_array = new Color[7];
        eCtrl.changecolor_color_array = new Color[7];
        eCtrl.changecolor2_color_array = new Color[7];
    }

    // 28 cubes, row 0 (cube 1) at the top down to row 6; faces "top" (+y), "left_side" (-x) and
    // "right_side" (-z), each tagged with the cube's place.
    void BuildPyramid()
    {
        // Grid sits at the origin with no parent, so each cube's localPosition equals its world
        // position.
        GameObject grid = Make("Grid");
        eCtrl.gridParent = grid;
        CubeControllerScript controller = Add<CubeControllerScript>(Make("CubeController"));
        controller.target = eCtrl;
        controller.SpeedAmongSteps = 0.1f;
        eCtrl.CubeCtrl = controller;
        // n counts cubes across rows: row r holds r + 1 cubes, with b from 0 to r and a = r - b,
        // giving 1 + 2 + ... + 7 = 28. Row 3, for example, yields cube 7 at (3, 0), 8 at (2, 1), 9
        // at (1, 2) and 10 at (0, 3).
        int n = 0;
        for (int row = 0; row <= 6; row++) {
            for (int b = 0; b <= row; b++) {
                int a = row - b;
                n++;
                // Cubes 7 and 10, the middle cubes of the left and right edges in row 3, get their
                // own names; every other cube is named like "5Cube".
                string name = n == 7 ? "7Left_Edge_center_cube" : n == 10 ? "10Right_Edge_center_cube" : n + "Cube";
                GameObject cube = Make(name, grid.transform);
                cube.transform.localPosition = Centre(a, b);
                // The first matching test wins. Row 0 gives Top, and the bottom corners (6, 0) and
                // (0, 6), cubes 22 and 28, are checked before Down_edge. Then a == 0 and b == 0
                // mark the right and left edges, so cube 2 at (1, 0) is Left_edge and cube 5 at
                // (1, 1) is Regular.
                string tag = row == 0 ? "Top" : a == 0 && b == 6 ? "right_down_corner" : a == 6 && b == 0 ? "left_down_corner"
                    : row == 6 ? "Down_edge" : a == 0 ? "Right_edge" : b == 0 ? "Left_edge" : "Regular";
                // Faces are added as top, left_side, right_side, so GetChild(0), (1) and (2)
                // return them in that order for the platform blocks and lifts. The tag goes on
                // each face, not on the cube.
                Face(cube, "top", new Vector3(0, 0.5f, 0), new Vector3(0.6f, 0.1f, 0.6f), tag);
                Face(cube, "left_side", new Vector3(-0.5f, 0, 0), new Vector3(0.1f, 0.6f, 0.6f), tag);
                Face(cube, "right_side", new Vector3(0, 0, -0.5f), new Vector3(0.6f, 0.6f, 0.1f), tag);
                CubeRotateScript rotate = Add<CubeRotateScript>(cube);
                // Type.GetField returns null for a name CubeControllerScript lacks, so the
                // controller needs public fields cube1 to cube28 or this line throws.
                typeof(CubeControllerScript).GetField("cube" + n).SetValue(controller, rotate);
                cubes[n] = cube;
                cubeAt[a, b] = cube;
            }
        }
        GameObject example = Make("ExampleCube");
        example.transform.position = new Vector3(8, 12, 0);
        foreach (string face in new[] { "top", "left_side", "right_side" }) {
            // The example cube's faces go through Make, so they are registered as top, left_side
            // and right_side, names no pyramid face takes.
            GameObject side = Make(face, example.transform);
            Add<MeshRenderer>(side);
            Add<CubeExampleScript>(side).target = eCtrl;
        }
        // ButtonPlatform reads eCtrl.ExampleCube later, so this assignment must come before
        // BuildPlatforms.
        controller.ExampleCube = eCtrl.ExampleCube = example;
        controller.ExampleCubeScript = Add<CubeRotateScript>(example);
        // Fills the 15 places i * 3 + f with the three faces of each left-edge cube (1, 0)..(5,
        // 0), which are cubes 2, 4, 7, 11 and 16. The right-edge cubes (0, 1)..(0, 5), cubes 3, 6,
        // 10, 15 and 21, go the same way. Index 7, for example, is the left_side face of cube 7.
        for (int i = 0; i < 5; i++)
            for (int f = 0; f < 3; f++) {
                eCtrl.PlatformBlocksLeft[i * 3 + f] = cubeAt[i + 1, 0].transform.GetChild(f).gameObject;
                eCtrl.PlatformBlocksRight[i * 3 + f] = cubeAt[0, i + 1].transform.GetChild(f).gameObject;
            }
    }

    /// <summary>
    /// Made with new GameObject rather than Make, so the 84 faces stay out of named. The offsets
    /// put each face half a unit toward +y, -x or -z of the cube centre, with a thin box collider.
    /// </summary>
    void Face(GameObject cube, string name, Vector3 place, Vector3 size, string tag)
    {
        GameObject face = new GameObject(name);
        face.transform.SetParent(cube.transform, false);
        face.transform.localPosition = place;
        face.tag = tag;
        Add<MeshRenderer>(face);
        Add<BoxCollider>(face).size = size;
        Add<CubeScript>(face).target = eCtrl;
    }

    void BuildPlayer()
    {
        GameObject go = Make("Player", new Vector3(18, 7, 6), "Player");
        player = Add<PlayerScript>(go);
        eCtrl.Playerscript = player;
        player.eCtrl = eCtrl;
        Sounds(go, 5);
        player.collid = Capsule(go);
        player.Body = Make("Body", go.transform);
        Add<RobotHeadScript>(Make("Head", player.Body.transform));
        foreach (string arm in new[] { "RightHand", "LeftHand" }) Add<RobotArmsScript>(Make(arm, player.Body.transform));
        foreach (string leg in new[] { "RightLeg", "LeftLeg" }) Add<RobotLegsScript>(Make(leg, player.Body.transform));

        // The path markers on the pyramid.
        eCtrl.path = Make("Path", new Vector3(18, 6.51f, 6), "Untagged");
        // The Path object sits at y 6.51, 0.01 above the top face of cube 1, whose centre is at y
        // 6.
        player.FrstPathScript = Add<FirstPathScript>(eCtrl.path);
        eCtrl.path2 = Make("Path2");
        // SecondPathScript and PathSpriteScript look up their object's Renderer in Awake, so the
        // MeshRenderer goes on before each script. PathSpriteScript keeps it in a static field
        // shared by all instances.
        Add<MeshRenderer>(eCtrl.path2);
        player.ScndPathScript = Add<SecondPathScript>(eCtrl.path2);
        eCtrl.path1sprite = Make("PathSprite");
        Add<MeshRenderer>(eCtrl.path1sprite);
        Add<PathSpriteScript>(eCtrl.path1sprite);

        // The on-screen arrow buttons and the marks of the robot's direction.
        GameObject arrows = Make("Arrows");
        ArrowAnimationScript[] arrow = new ArrowAnimationScript[4];
        // The name order fixes the indices 0 up, 1 down, 2 left and 3 right, which both the player
        // and the camera fields rely on.
        string[] names = { "ArrowUp", "ArrowDown", "ArrowLeft", "ArrowRight" };
        for (int i = 0; i < 4; i++) arrow[i] = Add<ArrowAnimationScript>(Make(names[i], arrows.transform));
        player.upArrow = arrow[0]; player.downArrow = arrow[1]; player.leftArrow = arrow[2]; player.rightArrow = arrow[3];
        ArrowsButtonScript marks = Add<ArrowsButtonScript>(Make("ArrowsButtons", arrows.transform));
        // All four marks start hidden; ArrowsButtonScript.ChangeArrowsState later turns on at most
        // one of them.
        marks.upArrowOn = Make("upArrowOn", marks.transform, false);
        marks.downArrowOn = Make("downArrowOn", marks.transform, false);
        marks.leftArrowOn = Make("leftArrowOn", marks.transform, false);
        marks.rightArrowOn = Make("rightArrowOn", marks.transform, false);
        player.ArrwsButtonScript = player.arrwButtonScript = marks;

        GameObject cam = Make("Main Camera", new Vector3(11, 30, -1.05f), "MainCamera");
        CameraScript camera = Add<CameraScript>(cam);
        camera.thiscam = Add<Camera>(cam);
        camera.eCtrl = eCtrl;
        camera.localize = eCtrl.localiz;
        camera.ArrowUp = arrow[0]; camera.ArrowDown = arrow[1]; camera.ArrowLeft = arrow[2]; camera.ArrowRight = arrow[3];
        camera.Arrows = arrows;
        eCtrl.Camera = camera;
        // Made before Fill(camera), so the camera and EventController share this Text and Fill
        // leaves both fields alone.
        eCtrl.tutorialSubHeader = camera.tutorialSubHeader = Add<Text>(Make("tutorialSubHeader"));
        // Objects Fill creates here are registered by name, so Fill(eCtrl) at the end of Build
        // reuses them for EventController fields of the same name.
        Fill(camera);
    }

    // Simple enemies come in from off the pyramid: type 1 walks the tops, type 2 the left sides, type 3 the right sides.
    void BuildEnemies()
    {
        // Each start sets both the object's position and its myStartPosition fields. Enemy 1
        // starts at (18, 17, 6), eleven above cube 1's centre.
        Vector3[] starts = { new Vector3(18, 17, 6), new Vector3(3, 0, 6), new Vector3(18, 0, -9) };
        EnemySimpleScript[] simple = new EnemySimpleScript[3];
        for (int i = 0; i < 3; i++) {
            GameObject go = Make("EnemyType" + (i + 1), starts[i], "Enemy" + (i + 1), false);
            Add<MeshRenderer>(Make("EnemyBody" + (i + 1), go.transform));
            Sounds(go, 3);
            Capsule(go);
            simple[i] = Add<EnemySimpleScript>(go);
            simple[i].EContrl = eCtrl;
            simple[i].myStartPositionX = starts[i].x;
            simple[i].myStartPositionY = starts[i].y;
            simple[i].myStartPositionZ = starts[i].z;
            simple[i].NumberOfSteps = 7;
        }
        eCtrl.simpleEnemy1 = simple[0].gameObject; eCtrl.simpleEnemyScript1 = simple[0];
        eCtrl.simpleEnemy2 = simple[1].gameObject; eCtrl.simpleEnemyScript2 = simple[1];
        eCtrl.simpleEnemy3 = simple[2].gameObject; eCtrl.simpleEnemyScript3 = simple[2];

        // The seeking enemy waits above the pyramid and drops onto cube (3, 3).
        GameObject seeking = Make("SeekingEnemy", new Vector3(15, 18.5f, 3), "Seeking_enemy", false);
        Add<MeshRenderer>(Make("SeekingEnemyBody", seeking.transform));
        Sounds(seeking, 3);
        Capsule(seeking);
        eCtrl.SeekingEnemy = seeking;
        eCtrl.seekEnemy = Add<EnemyScript>(seeking);
        eCtrl.seekEnemy.player = player;
        eCtrl.seekEnemy.EContrl = eCtrl;
        // The stored start (15, 1, 3) is one above Centre(3, 3) = (15, 0, 3), cube 25 on the
        // bottom row, where a robot stands. The object itself is placed at y 18.5.
        eCtrl.seekEnemy.myStartPositionX = 15;
        eCtrl.seekEnemy.myStartPositionY = 1;
        eCtrl.seekEnemy.myStartPositionZ = 3;

        // Unlike the seeking enemy, the bonus's stored start (18, 16, 5) equals the position it is
        // placed at.
        GameObject bonus = Make("Bonus", new Vector3(18, 16, 5), "Bonus", false);
        Add<MeshRenderer>(Make("BonusBody", bonus.transform));
        Sounds(bonus, 1);
        Capsule(bonus);
        eCtrl.Bonus = bonus;
        eCtrl.BonusDisabled = false;
        eCtrl.Bonusscrpt = Add<BonusScript>(bonus);
        eCtrl.Bonusscrpt.EContrl = eCtrl;
        eCtrl.Bonusscrpt.myStartPositionX = 18;
        eCtrl.Bonusscrpt.myStartPositionY = 16;
        eCtrl.Bonusscrpt.myStartPositionZ = 5;

        // Pickups appear on the tops of the middle rows.
        Vector3[] places = { Top(1, 1), Top(2, 1), Top(1, 2), Top(2, 2), Top(3, 1), Top(1, 3) };
        // This position lasts only until the object is enabled. OnEnable in both pickup scripts
        // moves it to a random entry of places, the tops of cubes 5, 8, 9, 13, 12 and 14; for
        // example, Top(1, 1) = (17, 5, 5). Both scripts hold the same array object.
        eCtrl.ExtraLife = Make("ExtraLife", places[0], "ExtraLife", false);
        Capsule(eCtrl.ExtraLife);
        eCtrl.ExtralifeScript = Add<ExtraLifeScript>(eCtrl.ExtraLife);
        eCtrl.ExtralifeScript.EContrl = eCtrl;
        eCtrl.ExtralifeScript.startposes = places;
        eCtrl.DelayBeforeExtraLifes = 2;
        eCtrl.ExtraCrys = Make("ExtraCrys", places[0], "ExtraCrys", false);
        Capsule(eCtrl.ExtraCrys);
        eCtrl.ExtraCrysScript = Add<ExtraCrysScript>(eCtrl.ExtraCrys);
        eCtrl.ExtraCrysScript.EContrl = eCtrl;
        eCtrl.ExtraCrysScript.startposes = places;
        Add<CrysRotateScript>(Make("ExtraCrysModel", eCtrl.ExtraCrys.transform));
        Add<CrystalScript>(Make("ExtraCrysShine", eCtrl.ExtraCrys.transform));
        eCtrl.DelayBeforeExtraCrys = 1;
    }

    /// <summary>
    /// One unit above the centre, where a robot standing on the cube is.
    /// </summary>
    static Vector3 Top(int a, int b) { return Centre(a, b) + Vector3.up; }

    // Lifts beside the left-edge and right-edge cubes of rows 1, 2, 4 and 5, 15 below their place until they rise;
    // button platforms beside cubes 7 and 10.
    void BuildPlatforms()
    {
        int[] rows = { 1, 2, 4, 5 };
        // k runs 1..4 over rows 1, 2, 4 and 5, skipping row 3, where cubes 7 and 10 get the button
        // platforms. For k = 1 the left lift's place is (17, 5.5, 7.75), level with the top face
        // of cube (1, 0), whose centre is (17, 5, 6).
        for (int k = 1; k <= 4; k++) {
            int r = rows[k - 1];
            LiftLeftPlatformScript left = Lift("LeftLiftPlatform" + k, "left_liftplatform" + k, new Vector3(18 - r, 6.5f - r, 7.75f));
            // Children 0, 1 and 2 are that edge cube's top, left_side and right_side faces, in the
            // order Face added them.
            left.Leftblock = cubeAt[r, 0].transform.GetChild(0).gameObject;
            left.Leftblock1 = cubeAt[r, 0].transform.GetChild(1).gameObject;
            left.Leftblock2 = cubeAt[r, 0].transform.GetChild(2).gameObject;
            // Right lifts use the same script type as left lifts but fill only the Rightblock
            // fields. For k = 1 the place is (19.75, 5.5, 5), beside cube (0, 1).
            LiftLeftPlatformScript right = Lift("RightLiftPlatform" + k, "right_liftplatform" + k, new Vector3(19.75f, 6.5f - r, 6 - r));
            right.Rightblock = cubeAt[0, r].transform.GetChild(0).gameObject;
            right.Rightblock1 = cubeAt[0, r].transform.GetChild(1).gameObject;
            right.Rightblock2 = cubeAt[0, r].transform.GetChild(2).gameObject;
            // EventController needs public fields LeftLiftPlatform1..4, LeftPlatform1..4,
            // RightLiftPlatform1..4 and RightPlatform1..4. GetField returns null for any other
            // name, and SetValue then throws.
            typeof(EventController).GetField("LeftLiftPlatform" + k).SetValue(eCtrl, left.gameObject);
            typeof(EventController).GetField("LeftPlatform" + k).SetValue(eCtrl, left);
            typeof(EventController).GetField("RightLiftPlatform" + k).SetValue(eCtrl, right.gameObject);
            typeof(EventController).GetField("RightPlatform" + k).SetValue(eCtrl, right);
        }
        // Button platforms stay where they are placed and are not lowered as lifts are. Their x of
        // 15 lines up with cube 7 at (3, 0), and the right one's z of 3 with cube 10 at (0, 3).
        eCtrl.ScriptLeftButtonPlatform = ButtonPlatform("Left_button_platform", "left_buttonplatform", new Vector3(15, -12, 7.75f));
        eCtrl.ScriptRightButtonPlatform = ButtonPlatform("Right_button_platform", "right_buttonplatform", new Vector3(19.75f, -12, 3));
        eCtrl.LeftButtonPlatform = eCtrl.ScriptLeftButtonPlatform.gameObject;
        eCtrl.RightButtonPlatform = eCtrl.ScriptRightButtonPlatform.gameObject;
        eCtrl.ScriptLeftButtonPlatform.AnotherPlatform = eCtrl.RightButtonPlatform;
        eCtrl.ScriptRightButtonPlatform.AnotherPlatform = eCtrl.LeftButtonPlatform;
    }

    LiftLeftPlatformScript Lift(string name, string tag, Vector3 place)
    {
        // For left lift 1, the place (17, 5.5, 7.75) becomes (17, -9.5, 7.75). That is both where
        // the object is put and what the myStartPosition fields record.
        Vector3 start = place - new Vector3(0, 15, 0);
        GameObject go = Make(name, start, tag, false);
        Add<MeshRenderer>(go);
        Add<BoxCollider>(go).size = new Vector3(1, 0.1f, 1);
        LiftLeftPlatformScript lift = Add<LiftLeftPlatformScript>(go);
        lift.target = eCtrl;
        lift.myStartPositionX = start.x;
        lift.myStartPositionY = start.y;
        lift.myStartPositionZ = start.z;
        return lift;
    }

    ButtonPlatformScript ButtonPlatform(string name, string tag, Vector3 start)
    {
        GameObject go = Make(name, start, tag, false);
        Add<MeshRenderer>(go);
        Add<BoxCollider>(go).size = new Vector3(1, 0.1f, 1);
        ButtonPlatformScript platform = Add<ButtonPlatformScript>(go);
        platform.target = eCtrl;
        platform.SpeedAmongSteps = 0.1f;
        platform.ExampleCube = eCtrl.ExampleCube;
        platform.ExampleCubeScript = eCtrl.ExampleCube.GetComponent<CubeRotateScript>();
        // Fills public fields cube1..cube28 with the pyramid's CubeRotateScript components, so
        // BuildPyramid must have run first. A missing field makes GetField return null and
        // SetValue throw.
        for (int n = 1; n <= 28; n++)
            typeof(ButtonPlatformScript).GetField("cube" + n).SetValue(platform, cubes[n].GetComponent<CubeRotateScript>());
        return platform;
    }

    // The buttons in their screens; labels and animated labels; the skill marks of the shop (places 1..10 are used).
    void BuildUI()
    {
        // Plain makes the holder and the child if they are new, and the child is parented without
        // moving, which nests ContinueBlock's buttons two levels under GameOverMenu. A child
        // active by itself, such as PauseMenuButton, still stays out of sight while its holder is
        // hidden.
        foreach (KeyValuePair<string, string[]> holder in inside)
            foreach (string name in holder.Value) Plain(name).transform.SetParent(Plain(holder.Key).transform, false);
        // CrysMenu is not in hiddenAtStart, so it and its icon start shown.
        GameObject crysMenu = Plain("CrysMenu");
        Add<CrysUIScript>(Make("CrysMenuIcon", crysMenu.transform));
        eCtrl.LevelLabel = Add<LevelLabelAnimationScript>(Plain("LevelLabelObject"));
        eCtrl.ComboScript = Add<ComboScript>(Plain("combotextobject"));
        // ComboScript and the combo Text share one object, which combotextobject also names.
        eCtrl.combotext = Add<Text>(eCtrl.combotextobject = eCtrl.ComboScript.gameObject);
        eCtrl.CanvasCrysObject = Plain("CanvasCrysObject");
        // Targets the ExtraCrysScript that BuildEnemies created, which is why BuildEnemies runs
        // before BuildUI.
        Add<CanvasCrystalScript>(eCtrl.CanvasCrysObject).target = eCtrl.ExtraCrysScript;
        eCtrl.ExtraCrysLabel = Add<CrystalScoreScript>(Plain("ExtraCrysLabelObject"));
        eCtrl.ExtraCrysLabel.CanvasCrysObject = eCtrl.CanvasCrysObject;
        eCtrl.ExtraCrysLabelObject = eCtrl.ExtraCrysLabel.gameObject;
        eCtrl.BDRskill_array = Skills("BDRskill");
        eCtrl.BSTskill_array = Skills("BSTskill");
        eCtrl.PSpeedSkill_array = Skills("PSpeedSkill");
        eCtrl.MaxLivesSkill_array = Skills("MaxLivesSkill");
    }

    GameObject[] Skills(string name)
    {
        // Made with Make, not Plain, so they start hidden whatever hiddenAtStart says and replace
        // any earlier entry of the same name, such as BDRskill0 to BDRskill10.
        GameObject[] skills = new GameObject[11];
        for (int i = 0; i < skills.Length; i++) skills[i] = Make(name + i, null, false);
        return skills;
    }
}
