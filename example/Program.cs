// The engine's host part: builds the game's scenes with their scripts, starts the preload scene,
// then reads commands from standard input, feeds their input into 0.1 s frames and prints the result.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

static class Program
{
    /// <summary>
    /// Scenes get build indices in the order they are added: 0 LevelSelect, 1 to 20 level1 to
    /// level20, 21 menu and 22 preload. That is why the host starts at 22 and the tests expect
    /// loads such as "21 menu" and "1 level1".
    /// </summary>
    static void Main()
    {
        Frame.Add("LevelSelect", LevelSelect);
        for (int i = 1; i <= 20; i++) Frame.Add("level" + i, Level);
        Frame.Add("menu", Menu);
        Frame.Add("preload", Preload);
        Frame.Load(22);
        // Reads until standard input closes. Each kept command is echoed with a "> " prefix, which
        // the tests use to find the output that follows a command.
        for (string line; (line = Console.ReadLine()) != null;)
        {
            line = line.Trim();
            if (line == "" || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            // A failing command prints one error line and the loop goes on. A press whose script
            // throws arrives wrapped in TargetInvocationException, so the inner message is printed
            // instead.
            try { Command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)); }
            catch (Exception e) { Console.WriteLine("error: " + ((e as TargetInvocationException)?.InnerException ?? e).Message); }
        }
    }

    /// <summary>
    /// Input commands set Input fields and then run one 0.1 s frame after the switch; setting
    /// commands return first and run no frame. Frame.Run clears mouse, key and touch input at the
    /// end of each frame, so a click or touch counts for exactly one frame.
    /// </summary>
    static void Command(string[] a)
    {
        switch (a[0])
        {
            // mouseDown makes both GetMouseButtonDown(0) and GetButtonDown("Fire1") true for the
            // frame, and the frame's raycast picks the collider under this position.
            case "click": Input.mousePosition = new Vector3(float.Parse(a[1]), float.Parse(a[2]), 0); Input.mouseDown = true; break;
            case "touch": Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(float.Parse(a[1]), float.Parse(a[2])) } }; break;
            case "key" when a[1] == "escape": Input.keyDown = KeyCode.Escape; break;
            case "press":
                // Only active objects can be found, so a press on an inactive panel, or on an
                // object of a scene that is not loaded, fails with this message.
                GameObject target = GameObject.Find(a[1]) ?? throw new ArgumentException("no active object " + a[1]);
                // Takes the first component, in component order, whose type has a public method of
                // this name; First throws when there is none. The method is invoked with no
                // arguments, so it must take no parameters.
                Component c = target.components.First(x => x.GetType().GetMethod(a[2]) != null);
                c.GetType().GetMethod(a[2]).Invoke(c, null);
                break;
            // finish and crash only set the static flags that the level scripts read; the frame
            // run after the switch is where the scripts can react.
            case "finish": BodyTriggerJS.finish = true; break;
            case "crash": Motorcycle_ControllerJS.crashed = true; break;
            case "wait":
                // Runs one frame per tenth of a second, rounded: wait 1.5 runs 15 frames and wait
                // 0.1 runs one. It returns, so no extra frame follows.
                for (int i = (int)Math.Round(float.Parse(a[1]) * 10); i > 0; i--) Frame.Run(0.1f);
                return;
            // pref, screen, platform and loadtime change state without running a frame, so they
            // can be set up before the next command acts.
            case "pref": PlayerPrefs.SetInt(a[1], int.Parse(a[2])); return;
            // Scene builders read Screen.width and Screen.height when they run, so this reaches
            // scenes built after it and code that reads the size at call time.
            case "screen": Screen.SetResolution(int.Parse(a[1]), int.Parse(a[2]), true); return;
            case "platform": Application.platform = Enum.Parse<RuntimePlatform>(a[1], true); return;
            // Applies to asynchronous loads requested after it.
            case "loadtime": Frame.asyncLoadTime = float.Parse(a[1]); return;
            case "show": Show(); return;
            default: throw new ArgumentException("unknown command " + a[0]);
        }
        Frame.Run(0.1f);
    }

    static void Show()
    {
        // Prints the scene index and name, then the prefs in key order (the store is sorted), then
        // every root tree.
        Console.WriteLine("scene " + Application.loadedLevel + " " + Frame.SceneName);
        Console.WriteLine("prefs" + string.Concat(PlayerPrefs.saved.Select(p => " " + p.Key + "=" + p.Value)));
        foreach (GameObject g in Frame.Roots) Show(g, "  ");
    }

    static void Show(GameObject g, string indent)
    {
        // Skip(1) drops the Transform, which GameObject's constructor always adds first.
        string parts = string.Join(", ", g.components.Skip(1).Select(c => c switch
        {
            GUITexture t => "GUITexture inset " + Show(t.pixelInset) + " texture " + (t.texture ? t.texture.name : "none"),
            UILabel l => "UILabel \"" + l.text + "\"",
            MeshRenderer m => "MeshRenderer " + (m.enabled ? "on" : "off"),
            Collider k => "Collider " + Show(k.screenRect),
            _ => c.GetType().Name
        }));
        // Inactive objects are printed too, with a mark and with their children. Each level of
        // depth adds two spaces, so a child of a root starts with four.
        Console.WriteLine(indent + g.name + (g.activeSelf ? "" : " (inactive)") + (parts == "" ? "" : " [" + parts + "]"));
        foreach (Transform child in g.transform) Show(child.gameObject, indent + "  ");
    }

    static string Show(Rect r) { return r.x + "," + r.y + " " + r.width + "x" + r.height; }

    static GameObject Add(string name, GameObject parent = null, bool active = true)
    {
        GameObject g = new GameObject(name);
        // New objects start as roots; giving a parent moves them into the parent's child list.
        if (parent) g.transform.parent = parent.transform;
        g.SetActive(active);
        return g;
    }

    static GameObject Hit(GameObject g, float x, float y, float width, float height)
    {
        // The rectangle is in screen pixels. The frame's raycast takes the first active collider,
        // in tree order, whose rectangle holds the mouse position.
        g.AddComponent<Collider>().screenRect = new Rect(x, y, width, height);
        return g;
    }

    // A button in the upper half of the in-game menu: x is 0 for the left side, the middle for the right.
    static GameObject Pad(string name, GameObject parent, float x)
    {
        GameObject g = Add(name, parent);
        g.AddComponent<GUITexture>();
        // The rectangle starts at half the screen height and is half the screen wide. At 1024×768
        // a pad with x 512 covers 512–1024 by 384–768, so click 800 600 hits it.
        return Hit(g, x, Screen.height / 2f, Screen.width / 2f, Screen.height / 2f);
    }

    static void MainCamera()
    {
        GameObject camera = Add("Main Camera");
        // The tag is what Camera.main searches for.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
    }

    static void LevelSelect()
    {
        MainCamera();
        select_level_menu menu = Add("SelectLevel").AddComponent<select_level_menu>();
        menu.loadingScreen = Add("Loading", null, false);
        menu.loadingScreen.AddComponent<GUITexture>();
        float w = Screen.width / 5f, h = Screen.height / 5f;
        GameObject Marker(string name) { GameObject g = Add(name); g.AddComponent<MeshRenderer>(); return g; }
        // Marker i sits in column i % 5 and in row i / 5, counted down from the top. At 1024×768,
        // marker "3" (i = 2) covers x 409.6–614.4 and y 614.4–768, so click 500 700 hits it.
        for (int i = 0; i < 20; i++) Hit(Marker((i + 1).ToString()), i % 5 * w, Screen.height - (i / 5 + 1) * h, w, h);
        // undo takes the bottom-left cell, 0–204.8 by 0–153.6 at 1024×768.
        Hit(Marker("undo"), 0, 0, w, h);
    }

    /// <summary>
    /// All twenty levels share this builder, so only the scene index and name differ between them.
    /// </summary>
    static void Level()
    {
        MainCamera();
        Add("Motorcycle").AddComponent<Motorcycle_ControllerJS>();
        Add("Body").AddComponent<BodyTriggerJS>();
        GameObject controls = Add("MobileControlsManager");
        controls.AddComponent<mobileControls>();
        // The five control images are children of the manager, so they print under it and are
        // destroyed along with it.
        foreach (string name in new[] { "brake", "throttle", "left", "right", "ollie" }) Add(name, controls).AddComponent<GUITexture>();
    }

    static void Menu()
    {
        MainCamera();
        GameObject root = Add("UI Root");
        StartNewGame start = Add("Start", Add("MainMenu", root)).AddComponent<StartNewGame>();
        // mainMenu is the MainMenu panel that holds the Start button.
        start.mainMenu = start.transform.parent.gameObject;
        start.levelSelect = Add("LevelSelectPanel", root, false);
        Add("LevelSelectCaption", start.levelSelect);
        GameObject[] pages = { Add("LevelPage1", start.levelSelect), Add("LevelPage2", start.levelSelect), Add("LevelPage3", start.levelSelect) };
        foreach (string name in new[] { "Mute", "AdvertFrame", "Advert" }) Add(name, root);
        Add("MoreGames", root).AddComponent<MoreGamesButton>();
        // One inactive Loading object serves the Start button and every level button.
        start.loadingScreen = Add("Loading", root, false);
        for (int n = 1; n <= 20; n++)
        {
            // (n - 1) / 7 puts buttons 1–7 on the first page, 8–14 on the second and 15–20 on the
            // third.
            LevelButtonScript button = Add("Level" + n, pages[(n - 1) / 7]).AddComponent<LevelButtonScript>();
            button.LevelName = n;
            // Lock and Label are empty children; the tests read their active state to tell locked
            // buttons from unlocked ones.
            button.Lock = Add("Lock", button.gameObject);
            button.Label = Add("Label", button.gameObject);
            button.LoadScreen = start.loadingScreen;
        }
    }

    static void Preload()
    {
        GameObject ui = Add("UI Root");
        ui.tag = "NGUI";
        Add("LoadingText", Add("Loading", ui)).AddComponent<UILabel>();
        GameObject preload = Add("Preload");
        PreloadController loader = preload.AddComponent<PreloadController>();
        loader.loadingText1 = "Loading 20%";
        loader.loadingText2 = "Loading 40%";
        loader.loadingText3 = "Loading 60%";
        loader.loadingText4 = "Loading 80%";
        loader.loadingText5 = "Loading 100%";
        preload.AddComponent<ScreenShotter>();

        inGameMenuManagerNew menu = Add("InGameMenu").AddComponent<inGameMenuManagerNew>();
        GameObject m = menu.gameObject;
        menu.StoreLink = "market://details?id=com.example.motorcycle";
        menu.myCamera = Add("MenuCamera", m).AddComponent<Camera>();
        menu.MenuBackground = Add("MenuBackground", m, false);
        menu.RateUsScreen = Add("RateUsScreen", m, false);
        // Preload is built in Main before any command is read. These halves, and so every Pad
        // here, always use the default 1024×768 screen, even after a later screen command.
        float w = Screen.width / 2f, h = Screen.height / 2f;
        menu.WinScreen = Add("WinScreen", m, false);
        menu.WinScreen.AddComponent<inGameMenuManager>();
        Add("finished", menu.WinScreen).AddComponent<GUITexture>();
        // next takes the upper right quarter and menu the upper left.
        Pad("next", menu.WinScreen, w).AddComponent<inGameMenuButton>().nextButton = true;
        Pad("menu", menu.WinScreen, 0).AddComponent<inGameMenuButton>().menuButton = true;
        menu.WinScreenLastLevel = Add("WinScreenLastLevel", m, false);
        // The texture is named so that Show can print it.
        menu.WinScreenLastLevel.AddComponent<inGameMenuManager>().firstLevel = new Texture2D(1, 1) { name = "firstLevel" };
        // This pad gets no inGameMenuButton.
        Pad("nextLevel", menu.WinScreenLastLevel, w);
        menu.RestartScreen = Add("RestartScreen", m, false);
        // restart covers the whole lower half, 0–1024 by 0–384, so click 500 200 hits it.
        Hit(Add("restart", menu.RestartScreen), 0, 0, 2 * w, h).AddComponent<inGameMenuButton>().restartButton = true;
    }
}
