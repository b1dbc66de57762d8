// The short example that plays Unity's part: it builds the three scenes, runs them, and turns each typed
// line "Method [argument]" into the click of the menu button whose OnClick calls that method of mainmenu.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    // The menu scene's object that holds mainmenu and takes the clicks.
    public static GameObject menu;

    public static void Main()
    {
        build();
        Application.LoadLevel(0);
        Time.Run();
        string line;
        while (!Application.hasQuit && Application.loadedLevel != 2 && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length > 0)
            {
                menu.SendMessage(words[0], words.Length < 2 ? null : int.TryParse(words[1], out int number) ? number : words[1]);
                Time.Run();
            }
        }
    }

    // The build's scenes: 0 the splash, 1 the menu, 2 the game, which is not part of this project.
    public static void build()
    {
        Application.scenes = new Action[] { splash, mainMenu, game };
    }

    static void splash()
    {
        new GameObject("splash").AddComponent<testsplash>();
    }

    static void game()
    {
        Debug.Log("game: level " + mainmenu.currentlevel + ", mode " + mainmenu.currentmode + ", plane " + mainmenu.currentPlane);
    }

    static GameObject make(string name, GameObject parent = null, bool shown = true)
    {
        GameObject made = new GameObject(name);
        if (parent != null)
        {
            made.transform.SetParent(parent.transform);
        }
        made.SetActive(shown);
        return made;
    }

    static void mainMenu()
    {
        GameObject canvas = make("canvas");
        menu = make("menu");
        mainmenu m = menu.AddComponent<mainmenu>();
        m.mainPanel = make("mainPanel", canvas);
        m.PlaneSelectionPanel = make("PlaneSelectionPanel", canvas, false);
        m.LevelSelectionPanel = make("LevelSelectionPanel", canvas, false);
        m.quitPanel = make("quitPanel", canvas, false);
        m.settingPanel = make("settingPanel", canvas, false);
        m.notEnoughCoinsPanel = make("notEnoughCoinsPanel", canvas, false);
        m.LoadingScreenPanel = make("LoadingScreenPanel", canvas, false);
        m.ScoreText = make("ScoreText").AddComponent<Text>();
        m.TotalCoins = make("TotalCoins").AddComponent<Text>();
        m.soundBtn = make("soundBtn");
        m.soundBtn.AddComponent<Image>();
        m.soundONOff = new[] { new Sprite { name = "sound on" }, new Sprite { name = "sound off" } };
        m.planes = make("planes");
        m.plane1 = make("plane1", m.planes);
        m.plane2 = make("plane2", m.planes, false);
        m.plane3 = make("plane3", m.planes, false);
        m.lockButton1 = make("lockButton1");
        m.lockButton2 = make("lockButton2");
        m.playButton = make("playButton");
        m.BuyButton = make("BuyButton", null, false);
        m.PlanePrices = new List<int> { 0, 300, 500 };
        m.lvls = make("lvls");
        for (int i = 0; i < 10; i++)
        {
            make("level" + i, m.lvls).AddComponent<Button>();
        }
        m.audio = menu.AddComponent<AudioSource>();
        m.Buttonaudiclip = new AudioClip { name = "click" };
    }
}
