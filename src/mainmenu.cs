/*
 * Drives the main menu through panels that are switched on and off, with one panel active at a
 * time under normal use. Buttons handles most UI actions by name, and its "back" branch walks the
 * panel chain in reverse. A plane carousel tracks the shown plane in index, and buys planes by
 * spending the "coins" preference against PlanePrices. Ownership, sound state and level progress
 * live in PlayerPrefs. The static fields hold the chosen level, mode and plane across scene loads,
 * and levleselect lets a returning scene open straight onto level selection.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class mainmenu : MonoBehaviour {
    /// <summary>
    /// Static, so these keep their values after the scene changes and other scenes can read the
    /// player's choices.
    /// </summary>
    public static int currentlevel = 1;
    public static int currentmode = 1;
    public static int currentPlane;
    public GameObject playButton;
    public GameObject BuyButton;
    public Text ScoreText;

    public GameObject mainPanel;
    public GameObject PlaneSelectionPanel;
    public GameObject LevelSelectionPanel;
    public GameObject quitPanel;
    public GameObject settingPanel;
    public GameObject notEnoughCoinsPanel;
    public GameObject LoadingScreenPanel;
    public GameObject soundBtn;
    public Text TotalCoins;

    /// <summary>
    /// Read with index, which stays in 0..2, so it needs at least three entries.
    /// </summary>
    public List<int> PlanePrices;
    public GameObject lvls;

public GameObject plane1;
    public GameObject plane2;
    public GameObject plane3;
    public GameObject rightButton;
    public GameObject LeftButton;
    /// <summary>
    /// Position in the plane carousel. Start resets it to 0, and leftRight wraps it to stay in
    /// 0..2.
    /// </summary>
    public int index;

    public GameObject lockButton1;
    public GameObject lockButton2;

    public GameObject planes;
    public static bool isSound;
    public AudioSource audio;
    public AudioClip Buttonaudiclip;
    /// <summary>
    /// Read once in Start and then cleared there, so it only affects the next time this menu loads.
    /// </summary>
    public static bool levleselect;
    public Sprite[] musicONOff;
    public Sprite[] soundONOff;
    // Use this for initialization
    void Start() {
        AdsManager.Instance.HideBanner();
        // When the flag is set, the menu opens directly on level selection instead of the main
        // panel.
        if (levleselect)
        {
            AdsManager.Instance.nativeadddestroy();
            mainPanel.SetActive(false);
            LevelSelectionPanel.SetActive(true);
        }
        else
        {
            AdsManager.Instance.nativeaddsmall();
        }
        index = 0;

        // Plane0 needs no lock button because Start marks it as owned below. Only planes 1 and 2
        // have lock overlays.
        if (PlayerPrefs.GetInt("Plane1") == 1)
        {
            lockButton1.SetActive(false);
        }
        if (PlayerPrefs.GetInt("Plane2") == 1)
        {
            lockButton2.SetActive(false);
        }
        ScoreText.text = PlayerPrefs.GetInt("coins").ToString();
        TotalCoins.text = PlayerPrefs.GetInt("coins", 0).ToString();


        // The stored value is inverted: 0 (or a missing key) means sound on, and 1 means off.
        isSound = (PlayerPrefs.GetInt("sound", 0) == 0) ? true : false;
        if (isSound)
        {
            soundBtn.GetComponent<Image>().sprite = soundONOff[0];
        }
        else
        {
            soundBtn.GetComponent<Image>().sprite = soundONOff[1];
            print("sound off");
        }
        // Pausing the global AudioListener mutes all audio, not just this menu's AudioSource.
        AudioListener.pause = !isSound;

        // Marks the first plane as owned on every start, so it can always be played without
        // buying.
        PlayerPrefs.SetInt("Plane0", 1);

        // Enables level buttons 0 through the saved "level" value inclusive. With no save, only
        // child 0 is unlocked. lvls must have more children than that value.
        for(int i =0; i<= PlayerPrefs.GetInt("level"); i++)
        {
            lvls.transform.GetChild(i).GetComponent<Button>().interactable=true;
        }
        levleselect = false;

    }
    void Update() {

    }

    /// <summary>
    /// Called from UI buttons with a fixed name. A name that matches no branch does nothing.
    /// </summary>
    public void Buttons(string btn_name)
    {

        if (btn_name == "play")
        {
            AdsManager.Instance.nativeadddestroy();
            audio.PlayOneShot(Buttonaudiclip, 1f);
            PlaneSelectionPanel.SetActive(true);
            mainPanel.SetActive(false);
        }
        else if (btn_name == "back")
        {
            audio.PlayOneShot(Buttonaudiclip, 1f);
            // Only the first active panel in this order is handled. The main panel goes to the
            // quit prompt, while plane selection, quit and settings return to main, and level
            // selection returns to plane selection.
            if (mainPanel.activeSelf)
            {
                AdsManager.Instance.nativeaddLarge();
                // The ad call runs only while the "removeads" preference is 0.
                if (PlayerPrefs.GetInt("removeads") == 0)
                {
                    AdsManager.Instance.ShowAppLovin();
                }
                mainPanel.SetActive(false);
                quitPanel.SetActive(true);
            }
            else if (PlaneSelectionPanel.activeSelf)
            {
                AdsManager.Instance.nativeaddsmall();
                PlaneSelectionPanel.SetActive(false);
                mainPanel.SetActive(true);
            }
            else if (LevelSelectionPanel.activeSelf)
            {

                AdsManager.Instance.nativeadddestroy();
                if (PlayerPrefs.GetInt("removeads") == 0)
                {
                    AdsManager.Instance.ShowAppLovinStartapp();
                }
                LevelSelectionPanel.SetActive(false);
                PlaneSelectionPanel.SetActive(true);
            }
            else if (quitPanel.activeSelf)
            {
                quitPanel.SetActive(false);
                mainPanel.SetActive(true);
            }
            else if (settingPanel.activeSelf)
            {
                settingPanel.SetActive(false);
                mainPanel.SetActive(true);
            }
        }
        else if (btn_name == "quitYes")
        {
            audio.PlayOneShot(Buttonaudiclip, 1f);
            Application.Quit();
        }
        else if (btn_name == "quitNo")
        {
            AdsManager.Instance.nativeadddestroy();
            AdsManager.Instance.nativeaddsmall();
            audio.PlayOneShot(Buttonaudiclip, 1f);
            quitPanel.SetActive(false);
            mainPanel.SetActive(true);
        }
        else if (btn_name == "Ok")
        {
            audio.PlayOneShot(Buttonaudiclip, 1f);
            notEnoughCoinsPanel.SetActive(false);
        }
        else if (btn_name == "Buy")
        {
            audio.PlayOneShot(Buttonaudiclip, 1f);
            print("Buy Button should be active");
            // The price of the currently shown plane is checked against saved coins. For example,
            // 500 coins and a price of 300 leave 200 and save "Plane1" = 1 when index is 1.
            if (PlayerPrefs.GetInt("coins") >= PlanePrices[index])
            {
                PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - PlanePrices[index]);
                PlayerPrefs.SetInt("Plane" + index, 1);

                ScoreText.text = PlayerPrefs.GetInt("coins").ToString();
                // Both locks are re-checked rather than just the bought one, which keeps the
                // overlays in step with the saved flags.
                if (PlayerPrefs.GetInt("Plane1") == 1)
                {
                    lockButton1.SetActive(false);
                }
                if (PlayerPrefs.GetInt("Plane2") == 1)
                {
                    lockButton2.SetActive(false);
                }
                playButton.SetActive(true);
                BuyButton.SetActive(false);
            }
            else
            {
                notEnoughCoinsPanel.SetActive(true);
                print("not enough coins pannel");
            }
        }
        else if (btn_name == "rateUs")
        {
            audio.PlayOneShot(Buttonaudiclip, 1f);
            print("RateButton Pressed");
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.armyplane");
        }
        else if (btn_name == "more")
        {
            audio.PlayOneShot(Buttonaudiclip, 1f);
            print("MoreButton Pressed");
        }
        else if (btn_name == "sound")
        {
            audio.PlayOneShot(Buttonaudiclip, 1f);
            // Toggling writes the same inverted encoding that Start reads, so the choice persists
            // between sessions.
            isSound = !isSound;
            if (isSound)
            {
                PlayerPrefs.SetInt("sound", 0);
                soundBtn.GetComponent<Image>().sprite = soundONOff[0];
            }
            else
            {
                PlayerPrefs.SetInt("sound", 1);
                soundBtn.GetComponent<Image>().sprite = soundONOff[1];
                print("sound off");
            }
            AudioListener.pause = !isSound;
        }
    }

    public void removeAdds()
    {
        audio.PlayOneShot(Buttonaudiclip, 1f);       
    }
    /// <summary>
    /// Stores the level for the gameplay scene, optionally calls the interstitial, and shows the
    /// loading panel before the scene switch.
    /// </summary>
    public void levelselection(int level)
    {
        AdsManager.Instance.nativeaddLarge();
        if (PlayerPrefs.GetInt("removeads") == 0)
        {
            AdsManager.Instance.ShowInterstitial();
        }
        currentlevel = level;
        audio.PlayOneShot(Buttonaudiclip, 1f);
        LoadingScreenPanel.SetActive(true);
        // Started by name, so the string must match the coroutine method exactly.
        StartCoroutine("loadLevel");
        print(currentlevel);
    }
    public IEnumerator loadLevel()
    {
        // Loads the scene at build index 2, then waits three seconds before hiding the loading
        // panel.
        Application.LoadLevel(2);
        yield return new WaitForSeconds(3f);
        LoadingScreenPanel.SetActive(false);
    }
    public void modeselection(int mode) {
        audio.PlayOneShot(Buttonaudiclip, 1f);
        // Only records the mode in the static field. No panel changes here.
        currentmode = mode;
        print(currentmode);

    }

    public void Planeselection()
    {
        AdsManager.Instance.nativeaddLarge();
        audio.PlayOneShot(Buttonaudiclip, 1f);
         // Saves the shown carousel slot as the chosen plane and moves on to level selection.
         currentPlane = index;
        LevelSelectionPanel.SetActive(true);
        PlaneSelectionPanel.SetActive(false);
        print(currentPlane);
    }

    public void leftRight(string direction)
    {
        if(direction == "right")
        {
            audio.PlayOneShot(Buttonaudiclip, 1f);
            index++;
        }
        else if (direction == "left")
        {
            audio.PlayOneShot(Buttonaudiclip, 1f);
            index--;
        }
        // Wraps around three planes: right from 2 gives 3, which becomes 0, and left from 0 gives
        // -1, which becomes 2.
        if (index > 2)
        {
            index = 0;
        }
        else if (index < 0)
        {
            index = 2;
        }
        // Hides every plane model first, so only the child at index is shown. planes needs at
        // least three children.
        foreach (Transform child in planes.transform)
        {
            child.gameObject.SetActive(false);
        }
        planes.transform.GetChild(index).gameObject.SetActive(true);
        // An owned plane shows Play and an unowned one shows Buy, using the same "Plane"+index key
        // that the Buy branch writes.
        if(PlayerPrefs.GetInt("Plane"+index) == 1)
        {
            playButton.SetActive(true);
            BuyButton.SetActive(false);
        }
        else
        {
            BuyButton.SetActive(true);
            playButton.SetActive(false);
        }

    }
    /// <summary>
    /// Opens a store page in the system browser or store app.
    /// </summary>
    public void GifRollerCoster()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.rollercoaster");
    }
    /// <summary>
    /// Opens another store page, in the same way as GifRollerCoster.
    /// </summary>
    public void GifCargo()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.cargoplane");
    }
}
