/*
 * Runs the main menu: it loads the saved state, shows the sound and music toggles, coin totals,
 * three missions with progress bars, the daily challenge and the character shop, and starts or
 * restarts a run. What it reads and changes lives in the static GameSaves, which Awake loads
 * before Start uses it, and many actions end with GameSaves.Save. Missions come from a CSV asset
 * through CSVReader, and a mission counts as done when its status string reads "Mission
 * Accomplished". Finishing all three doubles the multiplier and draws a new set, while the Shop,
 * GameMenu_Controller, Player_Controller, Game_Logic and SkinChange singletons receive display
 * updates, sounds and run settings.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using VacuumShaders.CurvedWorld;

public class MainMenu_Controller : MonoBehaviour {

    /// <summary>
    /// Static handle set in Awake; the last instance to wake replaces any earlier one.
    /// </summary>
    public static MainMenu_Controller instance;
    /// <summary>
    /// Paired on/off icons; Awake shows exactly one of each pair to match the saved setting.
    /// </summary>
    public GameObject m_SoundON, m_SoundOFF, m_MusicON, m_MusicOFF;

    //Random Stuff
    public int m_TodaysPrize, m_DailyPrizeNumber;

    //Text
    public Text m_DailyMissionText, m_Mission1, m_Mission2, m_Mission3;
    //Image
    public Image m_Mission1Image, m_Mission2Image, m_Mission3Image;
    //3 Missions Prize Text
    public Text m_3MissionPrizeText, m_MessageBoxText;
    //3 Missions Day Counter
    public GameObject[] m_ChallengeDaysDone, m_ChallengeDaysNotDone;

    /// <summary>
    /// Indexed 0 to 2 by mission: _Cancellers holds each mission's skip button and _Done its
    /// finished mark.
    /// </summary>
    public GameObject[] _Cancellers, _Done, m_3MissionCanceller;
    public GameObject m_3MissionPrize, m_MessageBox, m_DailyChestTimer;

    //Characters Get Set For UI
    public GameObject[] m_Charecters;

    //Time Variables
    public DateTime m_Currtime;

    /// <summary>
    /// Parsed again by CSVReader.Missions on every GenerateNewMission call.
    /// </summary>
    public TextAsset MissionsCsv;
    public TextAsset ChallangeCsv;
    DateTime m_24Hours;

     /// <summary>
     /// Holds the set parsed by the latest GenerateNewMission or GenerateNewChallenge call.
     /// </summary>
     string[] m_Missions = new string[3];
     string[] m_Challenge = new string[3];

    /// <summary>
    /// Indexed by character id; CheckSelectedCharecter turns the entry for a given id on or off.
    /// </summary>
    public GameObject[] m_SelectedCharecter;
    public Text[] m_NotBoughtCharecter;
    /// <summary>
    /// Coin price per character id; a purchase needs Coins at least equal to the entry.
    /// </summary>
    public int[] m_CharecterPrices;
    public int m_LookingAtCharecter;



    public GameObject m_MainMenu, m_ChallengeBigPrize;

	public GameObject[] m_ChallangeItems;

	void Awake () {
        instance = this;

        
        // Loaded first because every toggle below and all of Start read the saved values.
        GameSaves.Load();

        if (GameSaves.Sound)
        {
            m_SoundON.SetActive(true);
            m_SoundOFF.SetActive(false);
        }
        else
        {
            m_SoundON.SetActive(false);
            m_SoundOFF.SetActive(true);
        }

        if (GameSaves.Music)
        {
            m_MusicON.SetActive(true);
            m_MusicOFF.SetActive(false);
        }
        else
        {
            m_MusicON.SetActive(false);
            m_MusicOFF.SetActive(true);
        }

        // Caps the frame rate at 30 frames per second.
        Application.targetFrameRate = 30;
    }

    void Start()
    {
        // Read once here; DailyChallengeTimer compares this moment, not a live clock, against the
        // saved next challenge date.
        m_Currtime = DateTime.Now;

        BoughtCharecter(0);
        MissionCancellerActive();
        MoneyManager();


        // A counter of 5 means the five-day streak was finished: the big prize shows, and the count
        // starts again at 0.
        if (GameSaves.ChallangeDays == 5)
        {
            m_ChallengeBigPrize.SetActive(true);
            GameSaves.ChallangeDays = 0;
        }

        // Shows the selected mark on the saved character.
        CheckSelectedCharecter(GameSaves.CharecterID, true);
        
        DailyChallengeTimer();

        // Runs before the texts are drawn; if all three missions are accomplished it replaces them
        // first.
        MissionCompletionChecker();


        MissionTexts();
        ChallengeTexts();


        if (GameSaves.GameStart)
        {
            GameSaves.GameStart = false;
        }


        // Both flags mean a run ended with a restart request: the menu hides and a run starts 0.1
        // s later. Invoke finds StartPlaying by its name string, so renaming that method stops the
        // restart without a compile error.
        if (GameSaves.GameOver && GameSaves.Restart)
        {
            GameSaves.GameOver = false;
            GameSaves.Restart = false;
            m_MainMenu.SetActive(false);
            Invoke("StartPlaying", 0.1f);
        }

        // A plain game over only clears the flag and leaves the menu showing.
        if (GameSaves.GameOver)
        {
            GameSaves.GameOver = false;
        }
    }

	// Update is called once per frame
	void Update () {

        // Escape (the Android back button) quits at once; GetKeyDown keeps a key still held from
        // the run's back to the menu from quitting too.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
	}

    /// <summary>
    /// Copies the saved coin and diamond totals into both the shop and the in-game menu labels;
    /// callers run it after changes to Coins.
    /// </summary>
    public void MoneyManager()
    {
        Shop.instance.m_CoinsCount.text = GameSaves.Coins.ToString();
        Shop.instance.m_DiamondsCount.text = GameSaves.Diamonds.ToString();

        GameMenu_Controller.instance._coinsCount.text = GameSaves.Coins.ToString();
        GameMenu_Controller.instance._gemsCount.text = GameSaves.Diamonds.ToString();
    }

    public void ShowLeaderboard()
    {
        Player_Controller.instance.m_SoundManager.PlayButtonClickSimpleSound();
  

        // Without the connection flag the leaderboard is not requested and message 4, "No
        // Connection", shows instead.
        if (AdsManager.instance._connection)
        {
            AdsManager.instance.ShowLeaderboard();
        }
        else
        {
            MessageBox(4);
        }
            
        
             
    }


    public void OnSettingsButtonPressed()
    {
        Player_Controller.instance.m_SoundManager.PlayButtonClickSimpleSound();
    }

    public void OnCharactersButtonPressed()
    {
        Player_Controller.instance.m_SoundManager.PlayButtonClickSimpleSound();
    }

    public void OnMissionsButtonPressed()
    {
        Player_Controller.instance.m_SoundManager.PlayButtonClickSimpleSound();

    }

    public void OnShopButtonPressed()
    {
        Player_Controller.instance.m_SoundManager.PlayButtonClickSimpleSound();
    }

    public void OnBackFromSettingsButtonPressed()
    {
        Player_Controller.instance.m_SoundManager.PlayButtonClickSimpleSound();
    }

    public void OnBackFromMessageBoxButtonPressed()
    {
        Player_Controller.instance.m_SoundManager.PlayButtonClickSimpleSound();
    }

    public void OnBackFromMissionsButtonPressed()
    {
        Player_Controller.instance.m_SoundManager.PlayButtonClickSimpleSound();
    }

    public void OnBackFromCharacterButtonPressed()
    {
        Player_Controller.instance.m_SoundManager.PlayButtonClickSimpleSound();
    }

    public void OnBackFromShopButtonPressed()
    {
        Player_Controller.instance.m_SoundManager.PlayButtonClickSimpleSound();
    }

    /// <summary>
    /// Sets up the price label of character _ID. Not owned: the label shows the entry of
    /// m_CharecterPrices at SkinChange's current item id and both children show. Owned: it reads
    /// "Available", the label is made active, child 0 hides and child 1 shows.
    /// </summary>
    public void BoughtCharecter(int _ID)
    {
        if (GameSaves.AvailableCharecter[_ID] == false)
        {
            m_NotBoughtCharecter[_ID].text = m_CharecterPrices[SkinChange.instance.m_CurrentItemID].ToString();
            m_NotBoughtCharecter[_ID].transform.GetChild(0).gameObject.SetActive(true);
            m_NotBoughtCharecter[_ID].transform.GetChild(1).gameObject.SetActive(true);
        }
        else
        {
            m_NotBoughtCharecter[_ID].text = "Available";
            m_NotBoughtCharecter[_ID].gameObject.SetActive(true);
            m_NotBoughtCharecter[_ID].transform.GetChild(0).gameObject.SetActive(false);
            m_NotBoughtCharecter[_ID].transform.GetChild(1).gameObject.SetActive(true);
        }
    }

    public void SaveChar()
    {
        GameSaves.Save();
    }


    public void CheckSelectedCharecter(int _SelectedID, bool _IsEnabled)
    {
        m_SelectedCharecter[_SelectedID].SetActive(_IsEnabled);
    }

    /// <summary>
    /// Sets the shop button label from ownership of the character SkinChange is showing: owned
    /// gives "Select", otherwise "Buy".
    /// </summary>
    public void SelectOrBuy()
    {
        if (GameSaves.AvailableCharecter[SkinChange.instance.m_CurrentItemID] == true)
        {
            SkinChange.instance._SelectBuy.text = "Select";
        }
        else
        {
            SkinChange.instance._SelectBuy.text = "Buy";
        }
    }

    /// <summary>
    /// Acts on the character SkinChange is showing. Owned: the mark on the saved id is turned off,
    /// ChangeSkin runs, then the mark for the saved id is turned on, so the mark follows whatever
    /// id ChangeSkin leaves saved. Not owned: with price 300 and 450 coins the price is paid (450
    /// to 150), ownership set, the skin applied, labels and totals refreshed and message 2 shown;
    /// with fewer coins message 0 shows. The button label is refreshed in every case.
    /// </summary>
    public void SelectOrBuyCharecter()
    {
        if (GameSaves.AvailableCharecter[SkinChange.instance.m_CurrentItemID] == true)
        {
            Player_Controller.instance.m_SoundManager.PlayButtonClickSimpleSound();
            CheckSelectedCharecter(GameSaves.CharecterID, false);
            Game_Logic.instance.ChangeSkin(SkinChange.instance.m_CurrentItemID);
            CheckSelectedCharecter(GameSaves.CharecterID, true);
        }
        else
        {
            if(GameSaves.Coins >= m_CharecterPrices[SkinChange.instance.m_CurrentItemID])
            {
                Player_Controller.instance.m_SoundManager.PlayButtonClickCoinSound();
                CheckSelectedCharecter(GameSaves.CharecterID, false);
                GameSaves.Coins -= m_CharecterPrices[SkinChange.instance.m_CurrentItemID];
                GameSaves.AvailableCharecter[SkinChange.instance.m_CurrentItemID] = true;
                Game_Logic.instance.ChangeSkin(SkinChange.instance.m_CurrentItemID);
                BoughtCharecter(SkinChange.instance.m_CurrentItemID);
                CheckSelectedCharecter(GameSaves.CharecterID, true);
                MessageBox(2);
                instance.MoneyManager();
            }
            else
            {
                Player_Controller.instance.m_SoundManager.PlayButtonClickSimpleSound();
                MessageBox(0);
            }
        }
        SelectOrBuy();
    }

    /// <summary>
    /// Builds a starting ownership list sized to m_Charecters with only the first character owned;
    /// four characters give true, false, false, false. An empty m_Charecters makes the write to
    /// index 0 throw.
    /// </summary>
    public bool[] CharecterList()
    {
        bool[] _AvailableCharacters = new bool[m_Charecters.Length];
        
        _AvailableCharacters[0] = true;

        for (int i = 1; i < m_Charecters.Length; i++)
        {
            _AvailableCharacters[i] = false;
        }

        return _AvailableCharacters;
    }





    /// <summary>
    /// Draws three new missions, resets their progress to zero, saves, and shows every skip button
    /// again while hiding the Done marks and the three-mission prize.
    /// </summary>
    public void MissionsPrizegetter()
    {
        // GenerateNewMission parses the CSV anew for each of these three lines; mission N takes
        // entry N-1 of the parsed set.
        GameSaves.Mission1 = CSVReader.MissionType1(instance.GenerateNewMission()[0]);
        GameSaves.Mission2 = CSVReader.MissionType2(instance.GenerateNewMission()[1]);
        GameSaves.Mission3 = CSVReader.MissionType3(instance.GenerateNewMission()[2]);

        GameSaves.Mission1Progress = 0;
        GameSaves.Mission2Progress = 0;
        GameSaves.Mission3Progress = 0;

        MissionTexts();
        GameSaves.Save();

        for (int i = 0; i < 3; i++)
        {
            _Cancellers[i].SetActive(true);
            _Done[i].SetActive(false);
        }
        m_3MissionPrize.gameObject.SetActive(false);
    }

    /// <summary>
    /// Missions 1 and 2 keep their status at index 3, mission 3 at index 4. When all three read
    /// "Mission Accomplished" the multiplier doubles, e.g. 2 becomes 4 and shows "4x", and a new
    /// set is drawn.
    /// </summary>
    public void MissionCompletionChecker()
    {
        if(GameSaves.Mission1[3] == "Mission Accomplished" && GameSaves.Mission2[3] == "Mission Accomplished" && GameSaves.Mission3[4] == "Mission Accomplished")
        {
            GameSaves.Multiplayer *= 2;
            GameMenu_Controller.instance.m_Multiplayer.text = GameSaves.Multiplayer.ToString() + "x";
             MissionsPrizegetter();
             GameSaves.Save();
        }
    }

    /// <summary>
    /// Skips mission _ID (0 to 2) for 500 coins by writing the accomplished status. The coin check
    /// comes first, so under 500 coins message 3 shows even for a finished mission; with enough
    /// coins an already accomplished mission costs nothing, yet the refresh, sound and save still
    /// run.
    /// </summary>
    public void MissionCanceller(int _ID)
    {
        if (GameSaves.Coins >= 500)
        {
            if (_ID == 0 && GameSaves.Mission1[3] != "Mission Accomplished")
            {
                GameSaves.Mission1[3] = "Mission Accomplished";
                GameSaves.Coins -= 500;
            }

            if (_ID == 1 && GameSaves.Mission2[3] != "Mission Accomplished")
            {
                GameSaves.Mission2[3] = "Mission Accomplished";
                GameSaves.Coins -= 500;

            }

            if (_ID == 2 && GameSaves.Mission3[4] != "Mission Accomplished")
            {
                GameSaves.Mission3[4] = "Mission Accomplished";
                GameSaves.Coins -= 500;
            }


            MissionTexts();
            GameMenu_Controller.instance.GameOverStats();
            // Checked after the status write so that skipping the last open mission completes the
            // set at once.
            MissionCompletionChecker();
            MissionCancellerActive();
            MoneyManager();
            Player_Controller.instance.m_SoundManager.PlayButtonClickCoinSound();
            GameSaves.Save();

        }
        else
        {
            MessageBox(3);
        }
    }

    /// <summary>
    /// Shows the message box with a fixed text for ids 0 to 5; ids 0 and 3 give the same coins
    /// text. Any other id changes nothing.
    /// </summary>
    public void MessageBox(int _ID)
    {
        switch (_ID)
        {
            case 0:
                m_MessageBox.SetActive(true);
                m_MessageBoxText.text = ("You don't have enough coins");
                break;
            case 1:
                m_MessageBox.SetActive(true);
                m_MessageBoxText.text = ("You don't have enough money");
                break;
            case 2:
                m_MessageBox.SetActive(true);
                m_MessageBoxText.text = ("You have bought new skin!");
                break;
            case 3:
                m_MessageBox.SetActive(true);
                m_MessageBoxText.text = ("You don't have enough coins");
                break;
            case 4:
                m_MessageBox.SetActive(true);
                m_MessageBoxText.text = ("No Connection");
                break;
            case 5:
                m_MessageBox.SetActive(true);
                m_MessageBoxText.text = ("Your new high score is saved");
                break;
            default:
                break;
        }

    }

    /// <summary>
    /// Builds a plural prize line: (57, "Coin") shows "You got 57 Coins".
    /// </summary>
    public void PrizeMessageBox(int _ID, string _Name)
    {
        m_MessageBox.SetActive(true);
        m_MessageBoxText.text = ("You got " + _ID.ToString() + " " + _Name + "s");
    }

    /// <summary>
    /// Turns on the first ChallengeProgress items, e.g. progress 2 shows items 0 and 1; items
    /// already on stay on, and a progress above the array length throws.
    /// </summary>
    public void ChallengeTexts()
    {
		for (int i = 0; i < GameSaves.ChallengeProgress; i++) {
			m_ChallangeItems [i].SetActive (true);
		}
    }


    /// <summary>
    /// The dates are compared whole, across months too. A gap of more than one day resets the
    /// streak; a next date still ahead locks the challenge.
    /// </summary>
    public void DailyChallengeTimer()
    {
        // Reaching the saved date opens the challenge again with progress cleared.
        if (m_Currtime.Date == GameSaves.NextDailyChallenge.Date && !GameSaves.CanDoChallenge)
        {
            GameSaves.CanDoChallenge = true;
            GameSaves.ChallengeProgress = 0;
        }


        // Example: saved date the 10th and today the 12th give 2 days, so streak and progress
        // reset and the next date becomes now; today the 11th gives 1 and nothing resets here. The
        // absolute value also resets when the saved date lies more than a day ahead.
        if (Mathf.Abs((m_Currtime.Date - GameSaves.NextDailyChallenge.Date).Days) > 1)
        {

            GameSaves.ChallangeDays = 0;
            GameSaves.NextDailyChallenge = m_Currtime;
            GameSaves.CanDoChallenge = true;
            GameSaves.ChallengeProgress = 0;
            GameSaves.Save();
        }


        // A saved date still after today closes the challenge; after the reset above the dates
        // match, so this stays false.
        if (GameSaves.NextDailyChallenge.Date > m_Currtime.Date)
        {
            GameSaves.CanDoChallenge = false;
        }
    }

    /// <summary>
    /// Pays the daily chest: the integer Random.Range excludes its upper bound, so the prize is 20
    /// to 99 coins, added, shown and saved.
    /// </summary>
    public void DailyChallengeCompletion()
    {
        m_ChallengeBigPrize.SetActive(false);
        m_DailyChestTimer.gameObject.SetActive(true);
        int _Prize = UnityEngine.Random.Range(20, 100);
        GameSaves.Coins += _Prize;
        MoneyManager();
        PrizeMessageBox(_Prize, "Coin");
        GameSaves.Save();
    }

    public DateTime CurrentTimeChecker()
    {
        return DateTime.Now;
    }

    /// <summary>
    /// Mission 3's status and target sit one index later than those of missions 1 and 2 (4 and 3
    /// instead of 3 and 2).
    /// </summary>
    public void MissionTexts()
    {
        m_Mission1.text = GameSaves.Mission1[3];
        m_Mission2.text = GameSaves.Mission2[3];
        m_Mission3.text = GameSaves.Mission3[4];

        // The target is parsed from the saved strings. A target of zero gives an infinite or NaN
        // fill.
        m_Mission1Image.fillAmount = GameSaves.Mission1Progress / float.Parse(GameSaves.Mission1[2]);
        m_Mission2Image.fillAmount = GameSaves.Mission2Progress / float.Parse(GameSaves.Mission2[2]);
        m_Mission3Image.fillAmount = GameSaves.Mission3Progress / float.Parse(GameSaves.Mission3[3]);
    }

    /// <summary>
    /// Like MissionsPrizegetter but keeps the stored progress values and leaves the skip buttons
    /// alone.
    /// </summary>
    public void MissionChanger()
    {
        GameSaves.Mission1 = CSVReader.MissionType1(instance.GenerateNewMission()[0]);
        GameSaves.Mission2 = CSVReader.MissionType2(instance.GenerateNewMission()[1]);
        GameSaves.Mission3 = CSVReader.MissionType3(instance.GenerateNewMission()[2]);

        MissionTexts();
        GameSaves.Save();
    }

    /// <summary>
    /// Returns the array it stores, so callers share the m_Missions instance until the next call.
    /// </summary>
    public string[] GenerateNewMission()
    {
        m_Missions = CSVReader.Missions(MissionsCsv.text);
        return m_Missions;
    }

    public string[] GenerateNewChallenge()
    {
        m_Challenge = CSVReader.Challenge(ChallangeCsv.text);
        return m_Challenge;
    }

    /// <summary>
    /// Starts a run: Game_Logic's CallTimer repeats every 0.05 s (20 times a second) from now, and
    /// the run distance is mission 1's target, which int.Parse throws on if it is not a whole
    /// number.
    /// </summary>
    public void StartPlaying()
    {
        GameSaves.GameStart = true;
        Player_Controller.instance.PlayAnimation("GameStarted", GameSaves.GameStart);
        GameMenu_Controller.instance.m_InGameMenu.SetActive(true);
        Game_Logic.instance.InvokeRepeating("CallTimer", 0, 0.05f);
        Game_Logic.instance.m_RunDistance = int.Parse(GameSaves.Mission1[2]);
        Player_Controller.instance.m_SoundManager.PlayFootStepSound();
        Game_Logic.instance.m_Score = 0;
        Game_Logic.instance.IsShielded = false;
        Game_Logic.instance.m_IsDead = false;
        // The run resumes the challenge item count from the saved progress.
        Game_Logic.instance.m_ChallengeItem = GameSaves.ChallengeProgress;
        // Bend settings are copied only when a CurvedWorld_Controller exists.
        if (CurvedWorld_Controller.get)
        {
            Game_Logic.instance.BendTimeController();
            Game_Logic.instance.m_CurBend = CurvedWorld_Controller.get.GetBend();

        }
    }

    /// <summary>
    /// Clears the game-over flag before saving so the menu scene at build index 1 loads without the
    /// finished-run state.
    /// </summary>
    public void BackToMainMenu()
    {
        Player_Controller.instance.m_SoundManager.PlayButtonClickSimpleSound();
        GameSaves.GameOver = false;
        GameSaves.Save();
        SceneManager.LoadScene(1);
    }

    /// <summary>
    /// Ids: 1 sound on, 0 sound off, 3 music on, 2 music off. Any other id changes no setting but
    /// still plays the click, refreshes the sound manager and saves.
    /// </summary>
    public void SoundOptions(int _ID)
    {
        //Sound ON
        if(_ID == 1)
        {
            GameSaves.Sound = true;
        }

        //Sound OFF
        if(_ID == 0)
        {
            GameSaves.Sound = false;
        }

        //Music ON
        if (_ID == 3)
        {
            GameSaves.Music = true;
        }

        //Music OFF
        if (_ID == 2)
        {
            GameSaves.Music = false;
        }

        Player_Controller.instance.m_SoundManager.PlayButtonClickSimpleSound();
        Player_Controller.instance.m_SoundManager.UpdateStatus();
        GameSaves.Save();
    }

    /// <summary>
    /// This hides the skip buttons of accomplished missions and shows their Done marks.
    /// MissionsPrizegetter shows the skip buttons again for a newly drawn set.
    /// </summary>
    public void MissionCancellerActive()
    {
        // Only hides; a mission not accomplished leaves its button and mark as they were.
        if(GameSaves.Mission1[3] == "Mission Accomplished")
        {
            _Cancellers[0].SetActive(false);
            _Done[0].SetActive(true);
        }

        if (GameSaves.Mission2[3] == "Mission Accomplished")
        {
            _Cancellers[1].SetActive(false);
            _Done[1].SetActive(true);
        }

        if (GameSaves.Mission3[4] == "Mission Accomplished")
        {
            _Cancellers[2].SetActive(false);
            _Done[2].SetActive(true);
        }
    }
}
