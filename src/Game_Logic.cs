/*
 * Runs one run of an endless runner from a single component. While a run is active (started, not
 * over, not in save-me), Update bends the world toward a random target, checks three mission slots
 * and a daily challenge against data persisted in GameSaves, and counts down the magnet, shield
 * and double-score power-ups. Score comes from CallTimer, which also speeds up the road and the
 * player animation at rising thresholds. PickPowerUp counts pickups per run and starts timers. Die
 * folds those counts into saved progress, settles coins and high score, and saves;
 * BendTimeController reschedules itself with Invoke.
 */
using UnityEngine;
using System.Collections;
using VacuumShaders.CurvedWorld;
using UnityEngine.Advertisements;
using System;
using UnityEngine.UI;

public class Game_Logic : MonoBehaviour
{

    /// <summary>
    /// Assigned in Awake so other scripts can reach this controller without a reference; the last
    /// instance to wake wins.
    /// </summary>
    public static Game_Logic instance;
    /// <summary>
    /// Set only by Die; once true, CallTimer stops adding score.
    /// </summary>
    public bool m_IsDead;
    public int m_RareChest;

    /// <summary>
    /// Set by pickup 4 and cleared when ScoreX2PowerUpTimer expires; while true, each CallTimer
    /// increment is doubled.
    /// </summary>
    private bool doublePoints;
    /// <summary>
    /// Set by pickups 1 and 5 and cleared when ShieldPowerUpTimer expires.
    /// </summary>
    private  bool isShielded = false;
    public bool MagnetIsActive;
    public bool m_MustMakeFast;
    /// <summary>
    /// Indexed by GameSaves.CharecterID, so it needs an entry for every ID that can be saved.
    /// </summary>
    public PlayerSkin[] m_Skins;
    public SkinnedMeshRenderer m_PlayerMeshRenderer;

    #region  Backgrounds And Grounds Management

    public Vector3 m_DefaultPosForGround_01;
    public Vector3 m_DefaultPosForGround_02;
    /// <summary>
    /// Points per CallTimer call before doubling and the saved multiplier; it grows by 1 each time
    /// the speed threshold is crossed.
    /// </summary>
    private float m_ScoreGrowth = 1F;
    public GameObject[] m_Grounds;
    /// <summary>
    /// Score threshold for the next speed-up; each crossing sets it to twice itself plus 500, so
    /// 500, 1500, 3500, 7500.
    /// </summary>
    private float m_MakeFasterOn = 500;

    #endregion

    #region  Score Management
    public float m_Score;
    public float m_GroundSpeed;

    #endregion

    #region  Timers
    /// <summary>
    /// Power-up timers count seconds up from zero; a repeat pickup resets them, giving a full
    /// duration again.
    /// </summary>
    private float m_DoublePointTimer;
    private float m_MagnetTimer;
    private float m_ShieldTimer;
    #endregion

    #region  World Management
    /// <summary>
    /// Bend targets are picked in [-max, -min] for left and [min, max] for right.
    /// </summary>
    [SerializeField]
    private float m_BendMin;
    [SerializeField]
    private float m_BendMax;
    [SerializeField]
    private float m_BendRandomTimeMin;
    [SerializeField]
    private float m_BendRandomTimeMax;
    [SerializeField]
    private float m_BendSpeed;
    /// <summary>
    /// Only y is changed here; the whole vector is pushed to CurvedWorld_Controller each frame.
    /// </summary>
    public Vector3 m_CurBend;
    private float m_BendStopRange;
    private m_BendDirection m_CurDelta = m_BendDirection.Center;
    /// <summary>
    /// Holds 0, 1 or 2, because the int overload of Random.Range excludes its upper bound.
    /// </summary>
    private float m_RandomNumber;
    /// <summary>
    /// Target value for m_CurBend.y that BendController moves toward.
    /// </summary>
    private float m_BendRandomRange;

    #endregion

    #region  Upgrade Variables
    /// <summary>
    /// Indexed by saved upgrade levels; the magnet, shield and x2 entries add seconds to a base of
    /// 10, and the chest entries shift both ends of the coin roll.
    /// </summary>
    [SerializeField]
    private float[] MagnetUpgrade;
    [SerializeField]
    private float[] ShieldUpgrade;
    [SerializeField]
    private float[] x2ScoreUpgrade;
    [SerializeField]
    private int[] ChestUpgrade;

    #endregion

    #region  Mission
    public int m_RunDistance;
    /// <summary>
    /// Per-run pickup counts, added to the saved Mission2Progress only in Die.
    /// </summary>
    private int m_MissionCoin;
    private int m_MissionMagnet;
    private int m_MissionShield;
    private int m_MissionChest;
    #endregion

    #region  Challenge
    /// <summary>
    /// Starts from the saved progress in Awake, so challenge items carry across runs;
    /// ChallengeMission writes it back each frame.
    /// </summary>
    public int m_ChallengeItem;
    #endregion

    #region Sound
    /// <summary>
    /// Coins picked up within CoinGetDeltaTime of the last one raise the sound index; a slower
    /// pickup resets it to 0.
    /// </summary>
    private float CoinGetTime;
    private int CoinSoundIndx;
    #endregion

    private int CoinDelta = 1;

    public bool IsShielded
    {
        get
        {
            return isShielded;
        }
        set
        {
            isShielded = value;
        }
    }

    /// <summary>
    /// Unity runs every Awake before any Start, so other scripts can use instance in their Start.
    /// </summary>
    void Awake()
    {
        instance = this;
        m_ChallengeItem = GameSaves.ChallengeProgress;
    }

    void Start()
    {
        m_RareChest = 0;
        // Passing the saved ID hides and then re-shows the same skin, which applies its texture at
        // startup.
        ChangeSkin(GameSaves.CharecterID);
    }

    void Update()
    {
        // Missions, bending and power-up timers all freeze outside an active run, including during
        // save-me.
        if (GameSaves.GameStart && !GameSaves.GameOver && !GameSaves.SaveMe)
        {
            BendController(m_CurDelta);
            DistanceMission();
            ActionMission();
            CollectMission();
            ChallengeMission();
            MagnetPowerUpTimer();
            ShieldPowerUpTimer();
            ScoreX2PowerUpTimer();
        }
    }
    /// <summary>
    /// The old skin's items are hidden before CharecterID is overwritten; swapping these steps
    /// would hide the new skin instead. The texture goes on the first material, and the choice is
    /// saved immediately.
    /// </summary>
    public void ChangeSkin(int _ID)
    {
        m_Skins[GameSaves.CharecterID].ShowItems(false);
        GameSaves.CharecterID = _ID;
        m_PlayerMeshRenderer.materials[0].SetTexture("_MainTex", m_Skins[GameSaves.CharecterID].m_Skin);
        m_Skins[GameSaves.CharecterID].ShowItems(true);
        GameSaves.Save();
    }

    #region Mission Controller

    public void ChallengeMission()
    {
        // Challenge[0] holds the target count; int.Parse throws if it is not numeric.
        if (GameSaves.CanDoChallenge)
        {
            int _Count = int.Parse(GameSaves.Challenge[0]);
            GameSaves.ChallengeProgress = m_ChallengeItem;
            // On completion, the flag is cleared so this block stops running, the next challenge
            // date moves one day forward, and ChallengePrizeGiver is set for Die to award the
            // prize.
            if (GameSaves.ChallengeProgress >= _Count)
            {
                GameSaves.CanDoChallenge = false;
                GameSaves.NextDailyChallenge = GameSaves.NextDailyChallenge.AddDays(1);
                GameSaves.Challenge[2] = "Mission Accomplished";
                GameSaves.ChallangeDays += 1;
                GameSaves.ChallengePrizeGiver = true;
            }
            // Runs every frame while a challenge is active, so the save is frequent.
            GameSaves.Save();
        }
    }

    public void DistanceMission()
    {
        // Mission1[3] holds the status and Mission1[1] the kind; kind "A" counts across runs by
        // adding this run's score to saved progress. For example, saved 300 plus score 250 against
        // a distance of 500 completes it.
        if (GameSaves.Mission1[3] != "Mission Accomplished")
        {
            if (GameSaves.Mission1[1] == "A")
            {
                if (GameSaves.Mission1Progress + m_Score >= m_RunDistance)
                {
                    GameSaves.Mission1Progress = m_RunDistance;
                    // Setting the status before the coroutine starts makes the outer check fail
                    // next frame, so the banner fires once.
                    GameSaves.Mission1[3] = "Mission Accomplished";
                    StartCoroutine(MissionAccomplished("Mission1 Done"));
                }
            }
            else
            {
                if (m_Score >= m_RunDistance)
                {
                    GameSaves.Mission1Progress = m_RunDistance;
                    GameSaves.Mission1[3] = "Mission Accomplished";
                    StartCoroutine(MissionAccomplished("Mission1 Done"));
                }
            }
        }
    }
    public void CollectMission()
    {
        if (GameSaves.Mission2[3] != "Mission Accomplished")
        {
            // Mission2[1] picks which per-run counter is compared, and Mission2[2] is the target.
            // For example, a target of 50 with 30 saved and 20 coins this run completes it.
            if (GameSaves.Mission2[1] == "C")
            {
                // For each kind, stored progress is changed only by Die; here this run's count is
                // added to it.
                if (int.Parse(GameSaves.Mission2[2]) <= m_MissionCoin + GameSaves.Mission2Progress)
                {
                    GameSaves.Mission2[3] = "Mission Accomplished";
                    StartCoroutine(MissionAccomplished("Mission2 Done"));
                }
            }
            if (GameSaves.Mission2[1] == "CH")
            {
                if (int.Parse(GameSaves.Mission2[2]) <= m_MissionChest + GameSaves.Mission2Progress)
                {
                    GameSaves.Mission2[3] = "Mission Accomplished";
                    StartCoroutine(MissionAccomplished("Mission2 Done"));
                }
            }
            if (GameSaves.Mission2[1] == "M")
            {
                if (int.Parse(GameSaves.Mission2[2]) <= m_MissionMagnet + GameSaves.Mission2Progress)
                {
                    GameSaves.Mission2[3] = "Mission Accomplished";
                    StartCoroutine(MissionAccomplished("Mission2 Done"));
                }
            }
            if (GameSaves.Mission2[1] == "S")
            {
                if (int.Parse(GameSaves.Mission2[2]) <= m_MissionShield + GameSaves.Mission2Progress)
                {
                    GameSaves.Mission2[3] = "Mission Accomplished";
                    StartCoroutine(MissionAccomplished("Mission2 Done"));
                }
            }
        }
    }

    public void ActionMission()
    {
        // Mission3 uses indices 2, 3 and 4 for kind, target and status. Unlike Mission2, progress
        // is overwritten with this run's count from Player_Controller, so it does not accumulate
        // across runs.
        if (GameSaves.Mission3[4] != "Mission Accomplished")
        {
            if (GameSaves.Mission3[2] == "Jump")
            {
                if (int.Parse(GameSaves.Mission3[3]) <= Player_Controller.instance.m_MissionJump)
                {
                    GameSaves.Mission3[4] = "Mission Accomplished";
                    StartCoroutine(MissionAccomplished("Mission3 Done"));
                }
                else
                {
                    GameSaves.Mission3Progress = Player_Controller.instance.m_MissionJump;
                }
            }
            if (GameSaves.Mission3[2] == "Crouch")
            {
                if (int.Parse(GameSaves.Mission3[3]) <= Player_Controller.instance.m_MissionCrouch)
                {
                    GameSaves.Mission3[4] = "Mission Accomplished";
                    StartCoroutine(MissionAccomplished("Mission3 Done"));
                }
                else
                {
                    GameSaves.Mission3Progress = Player_Controller.instance.m_MissionCrouch;
                }
            }
        }
    }

    /// <summary>
    /// Shows the text for two seconds of scaled time. Overlapping calls share one label, and the
    /// first to finish hides it.
    /// </summary>
    public IEnumerator MissionAccomplished(string txt)
    {
        GameMenu_Controller.instance.MissionAccomplished.gameObject.SetActive(true);
        GameMenu_Controller.instance.MissionAccomplished.text = txt;
        yield return new WaitForSeconds(2f);
        GameMenu_Controller.instance.MissionAccomplished.gameObject.SetActive(false);
    }

    public IEnumerator ChallengeItemCollected(string txt)
    {
        GameMenu_Controller.instance.ChallengeItemCollected.gameObject.SetActive(true);
        GameMenu_Controller.instance.ChallengeItemCollected.text = txt;
        yield return new WaitForSeconds(2f);
        GameMenu_Controller.instance.ChallengeItemCollected.gameObject.SetActive(false);
    }
    #endregion

    #region  World Controller
    /// <summary>
    /// Moves m_CurBend.y toward m_BendRandomRange at m_BendSpeed per second. Left only moves down
    /// and Right only moves up, each stopping about 0.1 short of or past the target. For example,
    /// with a target of -8 and y at 0, Left lowers y until it is about -8.1; with y already at -9,
    /// it stays put.
    /// </summary>
    public void BendController(m_BendDirection _ID)
    {
        if (_ID == m_BendDirection.Left)
        {
            if (m_BendRandomRange - m_CurBend.y < 0.1F)
                m_CurBend.y -= m_BendSpeed * Time.deltaTime;
        }

        // With a target of 0, a positive y falls until it is just below zero, and a negative y
        // rises until it is about -0.1.
        if (_ID == m_BendDirection.Center)
        {
            if (m_CurBend.y > 0F)
                if (m_BendRandomRange - m_CurBend.y < 0.1F)
                    m_CurBend.y -= m_BendSpeed * Time.deltaTime;
            if (m_CurBend.y < 0F)
                if (m_BendRandomRange - m_CurBend.y > 0.1F)
                    m_CurBend.y += m_BendSpeed * Time.deltaTime;
        }

        if (_ID == m_BendDirection.Right)
        {
            if (m_BendRandomRange - m_CurBend.y > 0.1F)
                m_CurBend.y += m_BendSpeed * Time.deltaTime;
        }
        // Without a CurvedWorld controller the bend value still changes but is not applied.
        if (CurvedWorld_Controller.get == null)
            return;
        CurvedWorld_Controller.get.SetBend(m_CurBend);
    }

    /// <summary>
    /// Each direction has a one-in-three chance. Center sets the target to 0.
    /// </summary>
    public void BendTimeController()
    {
        m_RandomNumber = UnityEngine.Random.Range(0,3);

        if (m_RandomNumber == 0)
        {
            m_BendRandomRange = UnityEngine.Random.Range(-m_BendMax, -m_BendMin);
            m_CurDelta = m_BendDirection.Left;
        }

        if (m_RandomNumber == 1)
        {
            m_BendRandomRange = 0F;
            m_CurDelta = m_BendDirection.Center;
        }

        if (m_RandomNumber == 2)
        {
            m_BendRandomRange = UnityEngine.Random.Range(m_BendMin, m_BendMax);
            m_CurDelta = m_BendDirection.Right;
        }
        // Each call schedules the next by name after a random delay, so one call keeps the cycle
        // going.
        Invoke("BendTimeController", UnityEngine.Random.Range(m_BendRandomTimeMin, m_BendRandomTimeMax));
    }

    #endregion

    /// <summary>
    /// Each call adds growth × multiplier, doubled while doublePoints is set. For example, growth 1
    /// and multiplier 2 give +2, or +4 while doubled.
    /// </summary>
    public void CallTimer()
    {
        if (!m_IsDead && !GameSaves.SaveMe)
        {
            if (!doublePoints)
                m_Score += m_ScoreGrowth * GameSaves.Multiplayer;
            else
                m_Score += (m_ScoreGrowth * 2) * GameSaves.Multiplayer;

            GameMenu_Controller.instance.Score(m_Score);
            // A crossing raises growth, speeds the road and raises the animator's Speed by 0.05
            // while it is below 1.8. Speed can therefore end slightly above 1.8, such as 1.79
            // becoming 1.84.
            if (m_Score > m_MakeFasterOn)
            {
                m_MakeFasterOn += m_MakeFasterOn + 500;
                m_ScoreGrowth++;
                RoadFastener.instance.MakeFaster();
                Animator _anim = Player_Controller.instance.GetComponent<Animator>();
                float _speed = _anim.GetFloat("Speed");
                if(_speed < 1.8f)
                _anim.SetFloat("Speed",_speed + 0.05f);
            }
        }
    }

    public void ShowNonVideoAD()
    {
        // Gives 0 to 9; values 0 to 4 show an ad, which is half the range.
        int _Rand = UnityEngine.Random.Range(0, 10);
        if (_Rand <= 4)
        {
            AdsManager.instance.ShowAD();
        }
    }
    #region  Player Status
    /// <summary>
    /// Ends the run: sets the flags, hides all three power-up icons, shows the game-over UI and
    /// hands out any challenge prize. It then adds run counts to saved mission progress for
    /// missions not yet accomplished, updates the multiplier, high score and coins, and saves last.
    /// </summary>
    public void Die()
    {
        ShowNonVideoAD();
        GameSaves.GameOver = true;
        GameSaves.GameStart = false;
        MainMenu_Controller.instance.MoneyManager();
        GameMenu_Controller.instance.PowerUpTimerController(0, 0);
        GameMenu_Controller.instance.PowerUpTimerController(1, 0);
        GameMenu_Controller.instance.PowerUpTimerController(2, 0);
        m_IsDead = true;
        GameMenu_Controller.instance.GameOver.SetActive(true);
        Player_Controller.instance.PlayAnimation("Death", GameSaves.GameOver);
        GameMenu_Controller.instance.m_InGameMenu.SetActive(false);
        if (GameSaves.ChallengePrizeGiver)
        {
            GameMenu_Controller.instance.ChallengePrizes(GameSaves.ChallangeDays);

        }
        // DistanceMission compares saved progress plus the live score, so adding the score here
        // carries it into the next run.
        if (GameSaves.Mission1[3] != "Mission Accomplished"&& GameSaves.Mission1[1] == "A")
        {
            GameSaves.Mission1Progress += m_Score;
        }
        if (GameSaves.Mission2[3] != "Mission Accomplished")
        {
            if(GameSaves.Mission2[1] == "C")
            {
                GameSaves.Mission2Progress += m_MissionCoin;
            }
            if(GameSaves.Mission2[1] == "CH")
            {
                GameSaves.Mission2Progress += m_MissionChest;
            }
            if(GameSaves.Mission2[1] == "M")
            {
                GameSaves.Mission2Progress += m_MissionMagnet;
            }
            if(GameSaves.Mission2[1] == "S")
            {
                GameSaves.Mission2Progress += m_MissionShield;
            }
        }
        GameMenu_Controller.instance.GameOverStats();
        // With all three missions accomplished, the saved multiplier doubles (for example, 1
        // becomes 2), and CallTimer applies it to every score increment.
        if(GameSaves.Mission1[3] == "Mission Accomplished" &&
           GameSaves.Mission2[3] == "Mission Accomplished" &&
           GameSaves.Mission3[4] == "Mission Accomplished")
        {
            GameSaves.Multiplayer = GameSaves.Multiplayer *2;
            MainMenu_Controller.instance.MissionsPrizegetter();
        }
        // FinalScore and Coins are read after GameOverStats has run.
        if(GameSaves.Score < GameMenu_Controller.instance.FinalScore)
        {
            GameSaves.Score = GameMenu_Controller.instance.FinalScore;
            AdsManager.instance.SaveScore(GameSaves.Score);
        }
        GameSaves.Coins += GameMenu_Controller.instance.Coins;
        Shop.instance.UpgradeManager();
        GameSaves.Save();
        
    }

    public void PickPowerUp(int _ID)
    {
        // IDs: 0 coin, 1 shield, 2 chest, 3 magnet, 4 double score. ID 5 is a shield that plays no
        // sound and does not count toward the shield mission.
        if (_ID == 0)
        {
            m_MissionCoin++;
            if (Time.time - CoinGetTime < GameSaves.CoinGetDeltaTime)
            {
                CoinSoundIndx++;
            }
            else
            {
                CoinSoundIndx = 0;
            }
            CoinGetTime = Time.time;
            // Each coin gives 2 instead of 1 when PermaDoubleCoins is set.
            if (!GameSaves.PermaDoubleCoins)
                GameMenu_Controller.instance.GotCoin(1);
            else
                GameMenu_Controller.instance.GotCoin(2);
            Player_Controller.instance.m_SoundManager.PlayCoinPickUpSound(CoinSoundIndx);
        }
        if (_ID == 1)
        {
            isShielded = true;
            Player_Controller.instance.m_ParticleManager.PlayShieldParticle();
            Player_Controller.instance.m_SoundManager.PlayShieldSound();
            m_ShieldTimer = 0;
            m_MissionShield++;
        }
        if (_ID == 2)
        {
            m_MissionChest++;
            // The int roll excludes its upper bound, so an upgrade value of 10 gives 11 to 109
            // coins.
            GameMenu_Controller.instance.GotCoin(UnityEngine.Random.Range(1 + ChestUpgrade[GameSaves.ChestUpgrade], 100 + ChestUpgrade[GameSaves.ChestUpgrade])); 
            Player_Controller.instance.m_ParticleManager.PlayChestParticle();
            Player_Controller.instance.m_SoundManager.PlayChestSound();
        }
        if (_ID == 3)
        {                                               
            m_MissionMagnet++;
            Player_Controller.instance.m_ParticleManager.PlayMagnetParticle();
            Player_Controller.instance.m_SoundManager.PlayMagnetGetSound();
            m_MagnetTimer = 0;
            MagnetIsActive = true;
        }
        if(_ID == 4)
        {
            Player_Controller.instance.m_ParticleManager.PlayDoubleCoinParticle();
            Player_Controller.instance.m_SoundManager.PlayDoubleCoinsSound();
            m_DoublePointTimer = 0;
            doublePoints = true;
        }
        if(_ID == 5)
        {
            Player_Controller.instance.m_ParticleManager.PlayShieldParticle();
            isShielded = true;
            m_ShieldTimer = 0;
        }
    }

    /// <summary>
    /// Lasts 10 seconds plus the upgrade bonus; for example, a bonus of 5 gives 15 seconds. The
    /// icon and its fill update every frame, and on expiry the particle, loop sound and icon are
    /// stopped.
    /// </summary>
    public void MagnetPowerUpTimer()
    {
        if (MagnetIsActive)
        {
            m_MagnetTimer += Time.deltaTime;
            GameMenu_Controller.instance.PowerUpTimerController(0, 1);           
            GameMenu_Controller.instance.TimerFill(0,m_MagnetTimer,10+MagnetUpgrade[GameSaves.Magnetupgrade]);
            if (m_MagnetTimer >= 10+ MagnetUpgrade[GameSaves.Magnetupgrade])
            {
                Player_Controller.instance.m_ParticleManager.StopMagnetParticle();
                Player_Controller.instance.m_SoundManager.StopMagnetLoop();
                GameMenu_Controller.instance.PowerUpTimerController(0, 0);
                MagnetIsActive = false;
                m_MagnetTimer = 0;
            }
        }
    }

    /// <summary>
    /// Works like the magnet timer, but on expiry it stops only the particle and the icon.
    /// </summary>
    public void ShieldPowerUpTimer()
    {
        if (isShielded)
        {
            m_ShieldTimer += Time.deltaTime;
            GameMenu_Controller.instance.PowerUpTimerController(1, 1);
            GameMenu_Controller.instance.TimerFill(1,m_ShieldTimer,10 + ShieldUpgrade[GameSaves.ShieldUpgrade]);

            if (m_ShieldTimer >= 10 + ShieldUpgrade[GameSaves.ShieldUpgrade])
            {
                Player_Controller.instance.m_ParticleManager.StopShieldParticle();
                GameMenu_Controller.instance.PowerUpTimerController(1, 0);
                isShielded = false;
                m_ShieldTimer = 0;
            }
        }
    }

    /// <summary>
    /// Works like the magnet timer. Clearing doublePoints returns CallTimer to single increments.
    /// </summary>
    public void ScoreX2PowerUpTimer()
    {
        if(doublePoints)
        {
            m_DoublePointTimer += Time.deltaTime;
            GameMenu_Controller.instance.PowerUpTimerController(2, 1);
            GameMenu_Controller.instance.TimerFill(2, m_DoublePointTimer,10 + x2ScoreUpgrade[GameSaves.x2ScoreUpgrade]);
            if (m_DoublePointTimer >= 10 + x2ScoreUpgrade[GameSaves.x2ScoreUpgrade])
            {
                GameMenu_Controller.instance.PowerUpTimerController(2, 0);
                doublePoints = false;
                m_DoublePointTimer = 0;
            }
        }
    }
    #endregion

    public void SpawnGround()
    {
    }
}
