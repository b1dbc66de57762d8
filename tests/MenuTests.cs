using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The example's scenes, run by the stand-in's loop and clicked with SendMessage. The engine's state is
// static, so all tests stay in this one class, which runs them in turn.
public class MenuTests
{
    StringWriter output = new StringWriter();

    /// <summary>
    /// xUnit builds a new instance for each test, so this runs before every test: with the file
    /// deleted, PlayerPrefs reads find nothing. Static values such as AudioListener.pause,
    /// mainmenu.levleselect, Application.hasQuit and Time.time are not reset here.
    /// </summary>
    public MenuTests()
    {
        File.Delete("playerprefs.txt");
        Console.SetOut(output);
        Program.build();
    }

    static mainmenu menu { get { return Program.menu.GetComponent<mainmenu>(); } }

    /// <summary>
    /// Run first loads the asked scene, which clears anything still waiting from an earlier test,
    /// then runs the scene's Start calls and whatever they queue, with no time limit.
    /// </summary>
    static void open(int scene)
    {
        Application.LoadLevel(scene);
        Time.Run();
    }

    /// <summary>
    /// The value reaches a method only if its one parameter type accepts it, so "play" goes to a
    /// string parameter and 3 to one an int fits; a method with no parameters is called and the
    /// value dropped.
    /// </summary>
    static void click(string method, object value = null)
    {
        Program.menu.SendMessage(method, value);
        Time.Run();
    }

    /// <summary>
    /// Returns all output since the last call and clears it, so a test can call it once just to
    /// drop setup output.
    /// </summary>
    string said()
    {
        string text = output.ToString();
        output.GetStringBuilder().Clear();
        return text;
    }

    [Fact]
    public void Splash_loads_the_menu_after_five_seconds()
    {
        Application.LoadLevel(0);
        // Run(4.9) loads the splash at its start and stops 4.9 seconds of game time later, still
        // before the scene change; the next 0.2 seconds carry it past five.
        Time.Run(4.9f);
        Assert.Equal(0, Application.loadedLevel);
        Assert.Contains("ad: banner hidden", said());
        Time.Run(0.2f);
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void Menu_opens_with_the_saved_coins_planes_and_levels()
    {
        PlayerPrefs.SetInt("coins", 500);
        PlayerPrefs.SetInt("Plane1", 1);
        PlayerPrefs.SetInt("level", 2);
        open(1);
        Assert.Equal("500", menu.ScoreText.text);
        Assert.Equal("500", menu.TotalCoins.text);
        Assert.False(menu.lockButton1.activeSelf);
        Assert.True(menu.lockButton2.activeSelf);
        // Plane0 is never seeded, so this shows the menu saves the first plane as owned when it
        // opens.
        Assert.Equal(1, PlayerPrefs.GetInt("Plane0"));
        // With level 2 saved, child 2 must be interactable and child 3 not, the edge of the
        // unlocked range.
        Assert.True(menu.lvls.transform.GetChild(2).GetComponent<Button>().interactable);
        Assert.False(menu.lvls.transform.GetChild(3).GetComponent<Button>().interactable);
        Assert.Contains("ad: small native ad", said());
    }

    [Fact]
    public void Menu_opens_on_level_selection_once_when_the_game_asks()
    {
        mainmenu.levleselect = true;
        open(1);
        Assert.False(menu.mainPanel.activeSelf);
        Assert.True(menu.LevelSelectionPanel.activeSelf);
        Assert.False(mainmenu.levleselect);
        Assert.Contains("ad: native ad removed", said());
    }

    [Fact]
    public void Play_opens_plane_selection()
    {
        open(1);
        click("Buttons", "play");
        Assert.True(menu.PlaneSelectionPanel.activeSelf);
        Assert.False(menu.mainPanel.activeSelf);
    }

    [Fact]
    public void Carousel_wraps_both_ways_and_offers_buy_or_play()
    {
        open(1);
        // With three planes, left from index 0 wraps to 2 and right from 2 wraps back to 0.
        click("leftRight", "left");
        Assert.Equal(2, menu.index);
        Assert.True(menu.plane3.activeSelf);
        Assert.False(menu.plane1.activeSelf);
        Assert.True(menu.BuyButton.activeSelf);
        click("leftRight", "right");
        Assert.Equal(0, menu.index);
        Assert.False(menu.plane3.activeSelf);
        Assert.True(menu.playButton.activeSelf);
    }

    [Fact]
    public void Buy_pays_with_enough_coins_and_else_changes_no_coins()
    {
        PlayerPrefs.SetInt("coins", 500);
        open(1);
        // Worked numbers: 500 coins and prices 0, 300, 500; right shows plane 1, buying costs 300
        // and leaves 200; plane 2 then costs 500, more than 200, so coins stay and the not-enough
        // panel opens.
        click("leftRight", "right");
        click("Buttons", "Buy");
        Assert.Equal(200, PlayerPrefs.GetInt("coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("Plane1"));
        Assert.Equal("200", menu.ScoreText.text);
        Assert.False(menu.lockButton1.activeSelf);
        Assert.False(menu.BuyButton.activeSelf);
        click("leftRight", "right");
        click("Buttons", "Buy");
        Assert.Equal(200, PlayerPrefs.GetInt("coins"));
        Assert.True(menu.notEnoughCoinsPanel.activeSelf);
        click("Buttons", "Ok");
        Assert.False(menu.notEnoughCoinsPanel.activeSelf);
    }

    [Fact]
    public void Plane_selection_keeps_the_shown_plane()
    {
        open(1);
        click("Buttons", "play");
        click("leftRight", "right");
        click("Planeselection");
        Assert.Equal(1, mainmenu.currentPlane);
        Assert.True(menu.LevelSelectionPanel.activeSelf);
        Assert.Contains("ad: large native ad", said());
    }

    [Fact]
    public void Mode_selection_keeps_the_mode()
    {
        open(1);
        click("modeselection", 2);
        Assert.Equal(2, mainmenu.currentmode);
    }

    [Fact]
    public void Level_selection_starts_the_game_with_that_level()
    {
        open(1);
        click("levelselection", 3);
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal(3, mainmenu.currentlevel);
        Assert.True(menu.LoadingScreenPanel.activeSelf);
        Assert.Contains("ad: interstitial", said());
    }

    [Fact]
    public void Back_leaves_each_panel_in_the_order_the_menu_checks_them()
    {
        open(1);
        click("Buttons", "back");
        Assert.True(menu.quitPanel.activeSelf);
        Assert.Contains("ad: AppLovin", said());
        click("Buttons", "back");
        Assert.True(menu.mainPanel.activeSelf);
        click("Buttons", "play");
        click("Planeselection");
        // Drops the output of reaching level selection, so the next check sees only what back
        // prints.
        said();
        click("Buttons", "back");
        Assert.True(menu.PlaneSelectionPanel.activeSelf);
        Assert.Contains("ad: AppLovin/StartApp", said());
        click("Buttons", "back");
        Assert.True(menu.mainPanel.activeSelf);
        Assert.Contains("ad: small native ad", said());
        // Settings is shown by hand here to reach the last case that back handles.
        menu.mainPanel.SetActive(false);
        menu.settingPanel.SetActive(true);
        click("Buttons", "back");
        Assert.True(menu.mainPanel.activeSelf);
    }

    [Fact]
    public void Removed_ads_skip_the_full_screen_ads()
    {
        PlayerPrefs.SetInt("removeads", 1);
        open(1);
        click("Buttons", "back");
        click("Buttons", "back");
        click("Buttons", "play");
        click("Planeselection");
        click("Buttons", "back");
        click("levelselection", 1);
        string text = said();
        Assert.DoesNotContain("AppLovin", text);
        Assert.DoesNotContain("interstitial", text);
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void Quit_panel_quits_or_goes_back_to_the_menu()
    {
        open(1);
        click("Buttons", "back");
        click("Buttons", "quitNo");
        Assert.True(menu.mainPanel.activeSelf);
        Assert.False(Application.hasQuit);
        click("Buttons", "back");
        click("Buttons", "quitYes");
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void Sound_flips_is_saved_and_comes_back_at_start()
    {
        open(1);
        click("Buttons", "sound");
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        Assert.True(AudioListener.pause);
        // Cleared by hand so the reopened menu must restore the pause from the saved sound value.
        AudioListener.pause = false;
        open(1);
        Assert.Equal("sound off", menu.soundBtn.GetComponent<Image>().sprite.name);
        Assert.True(AudioListener.pause);
        click("Buttons", "sound");
        Assert.Equal("sound on", menu.soundBtn.GetComponent<Image>().sprite.name);
        Assert.False(AudioListener.pause);
    }

    [Fact]
    public void Store_links_open_their_pages()
    {
        open(1);
        click("Buttons", "rateUs");
        click("GifRollerCoster");
        click("GifCargo");
        string text = said();
        Assert.Contains("id=com.example.armyplane", text);
        Assert.Contains("id=com.example.rollercoaster", text);
        Assert.Contains("id=com.example.cargoplane", text);
    }

    [Fact]
    public void More_and_remove_ads_only_click()
    {
        open(1);
        said();
        click("Buttons", "more");
        click("removeAdds");
        // The exact text shows each press plays only the click sound, more also prints its
        // message, and removeAdds saves nothing.
        Assert.Equal("click played\nMoreButton Pressed\nclick played\n", said());
        Assert.Equal(0, PlayerPrefs.GetInt("removeads"));
    }

    [Fact]
    public void Unknown_button_changes_nothing()
    {
        open(1);
        said();
        click("Buttons", "anything else");
        // Empty output means some Buttons method took the call, since a missed SendMessage prints
        // a line, yet it played no click and changed nothing shown.
        Assert.Equal("", said());
    }
}
