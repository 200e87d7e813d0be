/*
 * Runs the built example as a separate process for each case, writes its command lines to standard
 * input, closes it, and checks the whole printed output. Run fails any case whose output holds an
 * "error:" line. Most cases split the output on the echoed "> show" command, so that each piece
 * holds one printed scene plus what followed it. Loads then picks out the scene loads, in order.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

// Each test runs the example as a user would, with command lines on standard input, and reads what it prints.
public class GameTests
{
    /// <summary>
    /// Commands that, as the tests use them, end with level1 loaded: a frame, the Start button's
    /// Clicker (the press runs its own frame), then one more frame.
    /// </summary>
    const string Level1 = "wait 0.1\npress Start Clicker\nwait 0.1\n";

    static string Run(string commands)
    {
        // Starts Example.dll from the test assembly's own folder through the dotnet host, with
        // both standard streams redirected.
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll")) { RedirectStandardInput = true, RedirectStandardOutput = true };
        using Process process = Process.Start(start);
        process.StandardInput.Write(commands);
        // Closing standard input ends Main's read loop, so the process exits after the last
        // command.
        process.StandardInput.Close();
        // The whole output is read before WaitForExit, so a full output pipe cannot hold up the
        // child while the test waits on it.
        string output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        Assert.DoesNotContain("error:", output);
        return output;
    }

    // The scenes loaded, in order, after the given command line.
    static string[] Loads(string output, string after = "> ")
    {
        // Starts at the first occurrence of after, so loads printed before that command are left
        // out. Substring(13) strips "loaded scene ", leaving text such as "21 menu". If after is
        // absent, IndexOf gives -1 and Substring throws.
        return output.Substring(output.IndexOf(after)).Split('\n').Where(l => l.StartsWith("loaded scene ")).Select(l => l.Substring(13)).ToArray();
    }

    [Fact]
    public void PreloadStepsTheLoadingTextThenLoadsTheMenu()
    {
        // The split gives the output before the first show, between the two shows, and after the
        // second. The screenshot size is the 800×600 screen times a superSize of 4.
        string[] shows = Run("screen 800 600\nloadtime 5.5\nwait 1.5\nshow\nwait 3.7\nshow\nwait 0.3").Split("> show");
        Assert.Contains("CaptureScreenshot Logs.png 3200x2400", shows[0]);
        Assert.Contains("LoadingText [UILabel \"Loading 20%\"]", shows[1]);
        Assert.Contains("LoadingText [UILabel \"Loading 100%\"]", shows[2]);
        // The waits total 15 + 37 + 3 = 55 frames, the 5.5 s set by loadtime, and the menu load
        // must appear only in the last piece.
        Assert.Equal(new[] { "21 menu" }, Loads(shows[2]));
    }

    [Theory]
    [InlineData(1, "1 level1")]
    [InlineData(2, "0 LevelSelect")]
    public void StartNewGameGoesToLevel1ForANewPlayerElseToTheLevelSelect(int levelMax, string scene)
    {
        // loadtime 0.5 keeps the load unfinished at show, so the Loading screen is still printed
        // as active; the load lands during the final wait 0.5.
        string[] shows = Run("pref levelMax " + levelMax + "\nwait 0.1\nloadtime 0.5\npress Start Clicker\nshow\nwait 0.5").Split("> show");
        // Four spaces put Loading one level under UI Root. No "(inactive)" mark and no brackets
        // mean it is active and has nothing but its Transform.
        Assert.Contains("\n    Loading\n", shows[1]);
        Assert.Equal(new[] { scene }, Loads(shows[1]));
    }

    [Fact]
    public void MenuOpensOnTheLevelSelectOnlyAfterLoadLevelSelectScreen()
    {
        string[] shows = Run(Level1 + "finish\npress InGameMenu LoadLevelSelectScreen\nwait 0.1\nshow\npress InGameMenu LoadMainMenu\nwait 0.1\nshow").Split("> show");
        Assert.Contains("MainMenu (inactive)", shows[1]);
        Assert.Contains("\n    LevelSelectPanel\n", shows[1]);
        Assert.Contains("\n    MainMenu\n", shows[2]);
        Assert.Contains("LevelSelectPanel (inactive)", shows[2]);
    }

    [Fact]
    public void LevelButtonsUnlockUpToLevelMaxAndLoadOnlyUnlockedLevels()
    {
        string[] shows = Run("pref levelMax 3\npref LoadLevelSelect 1\nwait 0.3\nloadtime 0.5\nshow\npress Level4 LoadLevel\npress Level3 LoadLevel\nshow\nwait 0.5").Split("> show");
        // Ten spaces is depth four: UI Root, LevelSelectPanel, LevelPage1, the button, then Lock
        // or Label.
        Assert.Contains("Level3 [LevelButtonScript]\n          Lock (inactive)\n          Label\n", shows[1]);
        Assert.Contains("Level4 [LevelButtonScript]\n          Lock\n          Label (inactive)\n", shows[1]);
        foreach (string hidden in new[] { "LevelSelectCaption", "LevelPage1", "LevelPage2", "LevelPage3", "Mute", "AdvertFrame", "Advert", "MoreGames" })
            Assert.Contains("    " + hidden + " (inactive)", shows[2]);
        Assert.Contains("\n    Loading\n", shows[2]);
        // Only level3 loads; the press on the locked Level4 loads nothing.
        Assert.Equal(new[] { "3 level3" }, Loads(shows[2]));
    }

    [Theory]
    [InlineData("click 500 700", "3 level3")]
    [InlineData("touch 300 700", "2 level2")]
    [InlineData("click 700 700", null)]
    [InlineData("touch 700 700", null)]
    [InlineData("click 100 100", "21 menu")]
    [InlineData("key escape", "21 menu")]
    public void LevelSelectMarkersLoadUnlockedLevelsAndUndoGoesToTheMenu(string input, string scene)
    {
        string output = Run("pref levelMax 3\nwait 0.1\npress Start Clicker\nwait 0.1\nshow\n" + input);
        Assert.Contains("Loading (inactive) [GUITexture inset -512,-384 1024x768", output);
        Assert.Contains("\n  3 [MeshRenderer off", output);
        Assert.Contains("\n  4 [MeshRenderer on", output);
        // Traced on the default 1024×768 screen: click 500 700 hits marker 3 and touch 300 700
        // hits marker 2. x 700 falls on marker 4, which is locked with levelMax 3, so nothing
        // loads. click 100 100 hits undo.
        Assert.Equal(scene == null ? new string[0] : new[] { scene }, Loads(output, "> " + input));
    }

    [Fact]
    public void MoreGamesSendsTheAnalyticsHitThenOpensTheStore()
    {
        string output = Run("wait 0.1\npress MoreGames OpenStore");
        // The hit's fields appear in the order they were added, and the store opens on the very
        // next line.
        Assert.Contains("analytics hit t=event&ec=MoreGamesButton&cd=Clicked&sc=end\nOpenURL http://www.windowsphone.com/", output);
    }

    [Fact]
    public void MobileControlsAreGoneAfterTheLevelsFirstFrame()
    {
        string[] shows = Run("wait 0.1\npress Start Clicker\nshow\nwait 0.1\nshow").Split("> show");
        Assert.Contains("  MobileControlsManager [mobileControls]\n    brake [GUITexture", shows[1]);
        // Inactive objects are still printed, so the manager's absence means it was destroyed
        // after the level's first frame.
        Assert.DoesNotContain("MobileControlsManager", shows[2]);
    }

    [Fact]
    public void InGameScreensFollowFinishAndCrashOnlyInLevels()
    {
        // The first finish comes while the menu is loaded, so no screen opens; crash and finish
        // then act inside level1.
        string[] shows = Run("wait 0.1\nfinish\nshow\npress Start Clicker\nwait 0.1\ncrash\nshow\nfinish\nshow").Split("> show");
        Assert.Contains("WinScreen (inactive)", shows[1]);
        Assert.Contains("MenuCamera (inactive)", shows[1]);
        Assert.Contains("\n    RestartScreen\n", shows[2]);
        Assert.Contains("WinScreen (inactive)", shows[2]);
        Assert.Contains("\n    MenuCamera [Camera]", shows[2]);
        Assert.Contains("\n    WinScreen [inGameMenuManager]", shows[3]);
        Assert.Contains("RestartScreen (inactive)", shows[3]);
    }

    [Fact]
    public void InGameMenuButtonsRequestAnAdAndLoadTheirScene()
    {
        string output = Run(Level1 + "press InGameMenu LoadNextLevel\npress InGameMenu Restart\npress InGameMenu LoadMainMenu\npress InGameMenu LoadLevelSelectScreen");
        // Keeps every line from the first in-game press on, minus the echoed commands; the empty
        // last item comes from the output's final newline.
        string[] lines = output.Substring(output.IndexOf("> press InGameMenu")).Split('\n').Where(l => !l.StartsWith("> ")).ToArray();
        string ad = "AdmobAd interstitial requested";
        // Each button requests an ad before its load. LoadNextLevel from level1 loads level2, and
        // Restart then reloads level2.
        Assert.Equal(new[] { ad, "loaded scene 2 level2", ad, "loaded scene 2 level2", ad, "loaded scene 21 menu", ad, "loaded scene 21 menu", "" }, lines);
    }

    [Theory]
    [InlineData("Android", 1, true)]
    [InlineData("WindowsPlayer", 1, false)]
    [InlineData("Android", 2, false)]
    public void RateMePromptShowsOnAndroidAtTheReminderLevel(string platform, int reminder, bool shown)
    {
        string output = Run("platform " + platform + "\npref RateMeScreenReminder " + reminder + "\n" + Level1 + "finish\nshow");
        Assert.Contains(shown ? "\n    RateUsScreen\n" : "RateUsScreen (inactive)", output);
    }

    [Fact]
    public void RateMeChoicesSaveTheNextReminderLevel()
    {
        string output = Run("pref RateMeScreenReminder 0\nwait 0.1\nshow\npress InGameMenu RemindMelater\nshow\npress InGameMenu RateMe\nshow\npress InGameMenu RemindMelater\npress InGameMenu NoThanks\nshow");
        string[] reminders = output.Split('\n').Where(l => l.StartsWith("prefs")).Select(l => l.Split("RateMeScreenReminder=")[1]).ToArray();
        // The saved reminder read at each of the four shows, in order.
        Assert.Equal(new[] { "5", "10", "25", "25" }, reminders);
        Assert.Contains("OpenURL market://details?id=com.example.motorcycle", output);
    }

    [Fact]
    public void WinScreenButtonsLoadNextMenuAndRestart()
    {
        // On the default screen the clicks land on next (800 600), restart (500 200) and menu (200
        // 600), giving level2, a reload of level2 and the menu.
        string output = Run(Level1 + "finish\nclick 800 600\nwait 0.1\ncrash\nclick 500 200\nwait 0.1\nfinish\nclick 200 600");
        Assert.Equal(new[] { "2 level2", "2 level2", "21 menu" }, Loads(output, "> finish"));
    }

    [Fact]
    public void WinScreenTouchesAndClicksOnTheLastLevelWrapToLevel1()
    {
        // click 900 200 lands on marker 20 of the level select (column 4, row 3: x 819.2–1024, y
        // 153.6–307.2), which loads level20.
        string output = Run("pref levelMax 20\nwait 0.1\npress Start Clicker\nwait 0.1\nclick 900 200\nwait 0.1\nfinish\ntouch 512 600\nclick 800 340\nwait 0.1\nshow\ntouch 800 600\nwait 0.1\nfinish\ntouch 200 600");
        Assert.Contains("nextLevel [GUITexture inset 0,0 1024x768 texture firstLevel", output);
        Assert.Equal(new[] { "20 level20", "1 level1", "21 menu" }, Loads(output, "> click 900 200"));
    }
}
