/*
 * Runs the in-game interface: the score and coin counters, pause, power-up timers, game-over stats
 * and the ad-backed revive. Other scripts reach it through the static instance set in Awake.
 * SaveMe starts a revive, opening the panel only when AdsManager has a video ready. Update then
 * calls SaveFiller each frame until the countdown ends in Game_Logic's Die. If SaveMeButton plays
 * the ad, the result comes back through OnRewardSuccess, OnRewardFail or OnRewardCancel. Restart
 * and BackToMainMenu both reset Time.timeScale before loading scene index 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameMenu_Controller : MonoBehaviour
{
    //STatic Fields
    public static GameMenu_Controller instance;

    //Fields
    public Text MissionAccomplished;
    public Text ChallengeItemCollected;
    public Text m_Multiplayer;
    public float m_ScoreGrowth;
    public float m_MakeFasterOn;
    public Text m_ChallengePrizeText;
    public GameObject m_ChallengePrizePopUp;
    public GameObject m_InGameMenu;
    public GameObject m_PauseMenu;
    public GameObject m_MagnetTimer;
    public GameObject m_ShieldTimer;
    public GameObject m_x2ScoreTimer;
    public GameObject[] _Cancellers;
    public GameObject[] _Done;
    public GameObject _PanelVideo;
    public Text _coinsCount;
    public Text _gemsCount;
    public GameObject _savePanel;
    public Image _saveFill;
    /// <summary>
    /// Seconds counted by the revive countdown; OnRewardSuccess, OnRewardCancel and SaveMeCancel
    /// set it back to zero.
    /// </summary>
    float _saveFillAmount;
    public float _saveFillMaxAmount;
    public bool m_IsPaused;
    int m_Coins;
    float m_finalScore;
    public Text text_Score;
    public Text text_Coin;
    public Text _finalScore;
    public Text _FinalCoins;
    public Text[] _Missions;
    public Image[] _MissionsGameobject;
    public bool _watchingVideo;

    public GameObject GameOver;

     public int Coins
    {
        get { return m_Coins; }
    }

    public float FinalScore
    {
        get { return m_finalScore; }
    }

    private void Awake()
    {
        instance = this;
    }

    void Start()
    {
        m_IsPaused = false;
        _watchingVideo = false;
        m_Multiplayer.text = GameSaves.Multiplayer.ToString() + "x";
    }
    public void GameOverStats()
    {
        _finalScore.text = m_finalScore.ToString();
        _FinalCoins.text = m_Coins.ToString();
        _Missions[0].text = GameSaves.Mission1[3];
        _Missions[1].text = GameSaves.Mission2[3];
        _Missions[2].text = GameSaves.Mission3[4];

        // Each bar is progress divided by the target parsed from the mission strings, so 5 of "20"
        // fills 0.25. Mission3 keeps its text and target one index later than the other two.
        _MissionsGameobject[0].fillAmount = GameSaves.Mission1Progress / float.Parse(GameSaves.Mission1[2]);
        _MissionsGameobject[1].fillAmount = GameSaves.Mission2Progress / float.Parse(GameSaves.Mission2[2]);
        _MissionsGameobject[2].fillAmount = GameSaves.Mission3Progress / float.Parse(GameSaves.Mission3[3]);
        MissionCancellerActive();
    }
    public void BackToMainMenu()
    {
        // Pause sets timeScale to 0, and the value carries over into the loaded scene, so it is
        // reset first.
        Time.timeScale = 1.0f;
        Player_Controller.instance.m_SoundManager.PlayButtonClickSimpleSound();
        // GameOver is changed only in memory here; unlike Restart, this method saves nothing.
        GameSaves.GameOver = false;
        SceneManager.LoadScene(1);
    }

    public void ChallengePrizes(int _ID)
    {
        GameSaves.ChallengePrizeGiver = false;
        // The int overload excludes the upper bound, so the prize is 50 to 99 coins.
        int prizeAmount = Random.Range(50, 100);
        GameSaves.Coins += prizeAmount;
        m_ChallengePrizeText.text = "You got " + prizeAmount.ToString() + " Coins";
        GameOver.gameObject.SetActive(false);
        m_ChallengePrizePopUp.gameObject.SetActive(true);
    }

    public void Pause()
    {
        Player_Controller.instance.m_SoundManager.PlayButtonClickSimpleSound();
        // At timeScale 0, scaled time and Time.deltaTime stop, which freezes scaled movement and
        // timers until Resume sets the scale back to 1.
        Time.timeScale = 0;
        Player_Controller.instance.m_SoundManager.StopFootStepSound();
        m_PauseMenu.SetActive(true);
        m_IsPaused = true;
    }

    public void Resume()
    {
        Time.timeScale = 1;
        Player_Controller.instance.m_SoundManager.PlayButtonClickSimpleSound();
        Player_Controller.instance.m_SoundManager.PlayFootStepSound();
        m_PauseMenu.SetActive(false);
        m_IsPaused = false;
    }

    public void GotCoin(int _Coin)
    {
        // Coins add up over the run; GameOverStats shows the total.
        m_Coins += _Coin;
        text_Coin.text = m_Coins.ToString();
    }


    public void Score(float _Score)
    {
        // The value replaces the old one rather than adding to it; callers pass the running total,
        // which FinalScore also exposes.
        text_Score.text = _Score.ToString();
        m_finalScore = _Score;
    }

    public void Restart()
    {
        Time.timeScale = 1.0f;
        Player_Controller.instance.m_SoundManager.PlayButtonClickSimpleSound();
        GameSaves.GameOver = true;
        GameSaves.Restart = true;
        GameSaves.GameStart = false;
        // The flags are written to disk as well as to memory before the scene reloads.
        GameSaves.Save();
        m_IsPaused = false;
        GameOver.SetActive(false);
        SceneManager.LoadScene(1);
    }

    /// <summary>
    /// _TimerID picks the timer (0 magnet, 1 shield, 2 double score) and _Show is 1 to show it or 0
    /// to hide it; other values do nothing.
    /// </summary>
    public void PowerUpTimerController(int _TimerID, int _Show)
    {
        //Magnet Timer
        if (_TimerID == 0 && _Show == 0)
        {
            m_MagnetTimer.SetActive(false);
        }
        if (_TimerID == 0 && _Show == 1)
        {
            m_MagnetTimer.SetActive(true);
        }
        //Shield Timer
        if (_TimerID == 1 && _Show == 0)
        {
            m_ShieldTimer.SetActive(false);
        }
        if (_TimerID == 1 && _Show == 1)
        {
            m_ShieldTimer.SetActive(true);
        }

        //x2 Timer
        if (_TimerID == 2 && _Show == 0)
        {
            m_x2ScoreTimer.SetActive(false);
        }
        if (_TimerID == 2 && _Show == 1)
        {
            m_x2ScoreTimer.SetActive(true);
        }
    }

    public void TimerFill(int _TimerID, float _Current, float _Maximum)
    {
        if (_TimerID == 0)
        {
            // The fill shows time left: 3 of 10 seconds used gives 0.7.
            m_MagnetTimer.transform.GetChild(0).GetComponent<Image>().fillAmount = 1 - (_Current / _Maximum);
        }
        if (_TimerID == 1)
        {
            m_ShieldTimer.transform.GetChild(0).GetComponent<Image>().fillAmount = 1 - (_Current / _Maximum);
        }
        if (_TimerID == 2)
        {
            m_x2ScoreTimer.transform.GetChild(0).GetComponent<Image>().fillAmount = 1 - (_Current / _Maximum);
        }
    }

    public void MissionCancellerActive()
    {
        // A mission counts as done when its text field equals "Mission Accomplished"; the indexes
        // are the same ones GameOverStats uses.
        if (GameSaves.Mission1[3] == "Mission Accomplished")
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

    public void SaveMe()
    {
        m_IsPaused = true;
        Player_Controller.instance.m_SoundManager.StopFootStepSound();
        // With no video ready the revive is skipped and the player dies at once, so the countdown
        // never runs.
        if (AdsManager.instance.VideoIsReady())
        {
            GameSaves.SaveMe = true;
            _savePanel.gameObject.SetActive(true);
            Player_Controller.instance.PlayAnimation("Death", GameSaves.SaveMe);
        }
        else
        {
            GameSaves.SaveMe = false;
            _saveFill.transform.parent.gameObject.SetActive(false);
            Game_Logic.instance.Die();
        }
    }

    public void SaveFiller()
    {
        // Adds this frame's scaled seconds; with _saveFillMaxAmount at 5, the bar fills and Die is
        // called after about 5 seconds.
        _saveFillAmount += Time.deltaTime;
        _saveFill.fillAmount = _saveFillAmount / _saveFillMaxAmount;
        if (_saveFillAmount >= _saveFillMaxAmount)
        {
            GameSaves.SaveMe = false;
            _saveFill.transform.parent.gameObject.SetActive(false);
            Game_Logic.instance.Die();
        }
    }

    public void SaveMeButton()
    {
        Player_Controller.instance.m_SoundManager.PlayButtonClickSimpleSound();
        AdsManager.instance.ShowRewardVideoAd();
    }

    public void OnRewardSuccess()
    {
        m_IsPaused = false;
        Game_Logic.instance.PickPowerUp(1);
        GameSaves.SaveMe = false;
        _saveFillAmount = 0;
        Player_Controller.instance.PlayAnimation("Death", false);
        Player_Controller.instance.anim.Play("Run");
        // The ground returns to its stored position and the player to the stored road height,
        // keeping its own x and z.
        Player_Controller.instance.m_Ground.transform.position = Player_Controller.instance.m_GroundPosition;
        Player_Controller.instance.transform.position = new Vector3(Player_Controller.instance.transform.position.x, Player_Controller.instance.m_RoadPosition.y, Player_Controller.instance.transform.position.z);
        Player_Controller.instance.m_SoundManager.PlayFootStepSound();
    }

    public void OnRewardFail()
    {
        GameSaves.SaveMe = false;
        _saveFill.transform.parent.gameObject.SetActive(false);
        Game_Logic.instance.Die();
    }

    public void OnRewardCancel()
    {
        GameSaves.SaveMe = false;
        _saveFillAmount = 0;
        _saveFill.transform.parent.gameObject.SetActive(false);
        Game_Logic.instance.Die();
    }

    public void SaveMeCancel()
    {
        GameSaves.SaveMe = false;
        _saveFillAmount = 0;
        _saveFill.transform.parent.gameObject.SetActive(false);
        Game_Logic.instance.Die();
    }

    private void Update()
    {
        if (GameSaves.SaveMe && !_watchingVideo)
        {
            SaveFiller();
        }
        // GetKeyDown is true only in the frame the key goes down, so a held key asks for the
        // scene load once.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            BackToMainMenu();
        }
    }
}
