/*
 * Drives the runner: it reads the first touch each frame as a swipe or a double tap and turns it
 * into a lane change, jump, slide, mid-air push down or head punch. It then eases the body toward
 * the chosen lane's x. Trigger contacts are sorted by the collider's tag into pickups, shield use
 * and deaths, with results passed to Game_Logic, GameMenu_Controller, SoundManager and
 * ParticleManager. Update does nothing after death, before GameSaves.GameStart or during
 * GameSaves.SaveMe. Trigger handling stops after death or while the menu is paused.
 */
using UnityEngine;

public class Player_Controller : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so each newly awoken controller replaces the previous reference.
    /// </summary>
    public static Player_Controller instance;

    //0 = Left, 1 = Middle, 2 = Right
    public float[] m_XPositions = new float[3];

    [HideInInspector]
    public SoundManager m_SoundManager;

    [HideInInspector]
    public ParticleManager m_ParticleManager;

    Rigidbody body;

    //Head bump CD
    public bool m_CanPunch = true;

    //Rolling CD
    public bool m_CanSlide = true;

    public Animator anim;

    /// <summary>
    /// m_FadeDistance is the lane spacing: Start sets the lanes to -m_FadeDistance, 0 and
    /// +m_FadeDistance, so 2.5 gives -2.5, 0 and 2.5. m_Speed scales the lane easing in Update, and
    /// m_JumpPower and m_PushDownPower are the forces Jump and Crouch add.
    /// </summary>
    public float m_FadeDistance, m_Speed, m_JumpPower, m_PushDownPower;
    private float m_DoubleTapTime;
    /// <summary>
    /// Counts up while m_IsSliding is set; SlideTimer ends the slide at 0.6 s.
    /// </summary>
    private float m_SlideTimer;
    /// <summary>
    /// Counts up while m_CanSlide is false; the slide cooldown ends at 1 s.
    /// </summary>
    private float m_CanSlideCD;

    private float m_LeftJumpTimer;
    private float m_RightJumpTimer;

    /// <summary>
    /// Time since the punch; m_Punched is cleared at 1 s.
    /// </summary>
    private float m_HeadBumpTimer;
    /// <summary>
    /// Punch cooldown time; m_CanPunch returns at 2 s.
    /// </summary>
    private float m_HeadBumpCD;

    //Mission Checkers
    public int m_MissionCrouch, m_MissionJump;

    /// <summary>
    /// Starts true, so no land sound plays on the first grounded frame. Update clears it on every
    /// airborne frame and plays the sound once on the next landing.
    /// </summary>
    private bool landingPlayed = true;

    /// <summary>
    /// m_Grounded is recomputed each Update by a short line cast. m_CanGoDown is set by Jump and
    /// cleared by the first mid-air Crouch, which allows one push down per jump.
    /// </summary>
    private bool m_Grounded, m_CanGoDown;

    /// <summary>
    /// m_Punched stays true for 1 s after a punch and lets Puncheable obstacles be broken.
    /// m_IsSliding stays true for 0.6 s after a slide starts and makes UnderSlide triggers
    /// harmless.
    /// </summary>
    public bool m_DoorDestroyDistance, m_Punched, m_IsSliding;

    /// <summary>
    /// Picks the target entry of m_XPositions; only LeftRight changes it, one lane per call.
    /// </summary>
    private E_XPosition m_CurrentXPosition;

    /// <summary>
    /// Screen position where the current touch began; swipe distances are measured from it.
    /// </summary>
    private Vector2 SwipeStartPos;
    private float dragDistance;

    public GameObject m_Ground;

    /// <summary>
    /// Where the ground and the runner stand at Start; a continue after a fall puts them back.
    /// </summary>
    [HideInInspector]
    public Vector3 m_GroundPosition, m_RoadPosition;

    /// <summary>
    /// _CanSwipe allows one swipe per touch, _TapTimer is the time in seconds since the last touch
    /// began, and _LastTouch is where that touch began, for the double-tap check.
    /// </summary>
    private bool _CanSwipe;
    private float _TapTimer;
    private Vector2 _LastTouch;
    private float _type2;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        _TapTimer = 0f;
        _CanSwipe = true;
        _LastTouch = new Vector2();
        body = GetComponent<Rigidbody>();
        anim = GetComponent<Animator>();
        // Swipe threshold in pixels: on a 1080-pixel-wide screen a touch must move more than 86.4
        // pixels on either axis.
        dragDistance = Screen.width * 0.08f; //8% of the screen
        m_CurrentXPosition = E_XPosition.Center;
        m_MissionJump = m_MissionCrouch = 0;
        // Lane positions are fixed here, so later changes to m_FadeDistance do not move the lanes.
        m_XPositions[0] = -m_FadeDistance;
        m_XPositions[1] = 0;
        m_XPositions[2] = m_FadeDistance;
        m_GroundPosition = m_Ground.transform.position;
        m_RoadPosition = transform.position;

        // Both objects must exist in the scene under exactly these names when Start runs.
        m_SoundManager = GameObject.Find("Sound_Manager").GetComponent<SoundManager>();
        m_ParticleManager = GameObject.Find("Particle_Manager").GetComponent<ParticleManager>();
    }

    void OnTriggerEnter(Collider col)
    {
        // No contact is processed after death or while the menu is paused.
        if (Game_Logic.instance.m_IsDead || GameMenu_Controller.instance.m_IsPaused)
        {
            return;
        }

        // Tags are tested with separate ifs, but a collider has one tag, so at most one branch
        // runs. Each pickup hides its collider and passes an index to PickPowerUp: Coin 0, Shield
        // 1, CoinPack 2, Magnet 3, Points2x 4. Coins respawn through a Coin component on the
        // parent, and the other pickups through a Spawn_Manager on the parent.
        if (col.tag == "Coin")
        {
            col.gameObject.SetActive(false);

            Game_Logic.instance.PickPowerUp(0);

            //reset respawn here
            if (col.transform.parent.gameObject.GetComponent<Coin>())
                col.transform.parent.gameObject.GetComponent<Coin>().StartRespawn();
        }

        if (col.tag == "Shield")
        {
            col.gameObject.SetActive(false);

            Game_Logic.instance.PickPowerUp(1);

            //reset respawn here
            if (col.transform.parent.GetComponent<Spawn_Manager>())
                col.transform.parent.GetComponent<Spawn_Manager>().StartRespawn();
        }

        if (col.tag == "CoinPack")
        {
            col.gameObject.SetActive(false);

            Game_Logic.instance.PickPowerUp(2);

            //reset respawn here
            if (col.transform.parent.GetComponent<Spawn_Manager>())
                col.transform.parent.GetComponent<Spawn_Manager>().StartRespawn();
        }

        if (col.tag == "Magnet")
        {
            col.gameObject.SetActive(false);

            Game_Logic.instance.PickPowerUp(3);

            //reset respawn here
            if (col.transform.parent.GetComponent<Spawn_Manager>())
                col.transform.parent.GetComponent<Spawn_Manager>().StartRespawn();
        }

        if (col.tag == "Points2x")
        {
            m_ParticleManager.PlayDoubleCoinParticle();
            m_SoundManager.PlayDoubleCoinsSound();
            col.gameObject.SetActive(false);

            Game_Logic.instance.PickPowerUp(4);

            //reset respawn here
            if (col.transform.parent.GetComponent<Spawn_Manager>())
                col.transform.parent.GetComponent<Spawn_Manager>().StartRespawn();
        }

        if (col.tag == "ObstacleWood")
        {
            // A shield absorbs one hit: the shield is spent, the obstacle is hidden and its
            // spawner restarted, and the run goes on. Without a shield the hit plays its effects,
            // calls SaveMe and stops the magnet loop.
            if (Game_Logic.instance.IsShielded)
            {
                GameMenu_Controller.instance.PowerUpTimerController(1,0);
                Game_Logic.instance.IsShielded = false;
                col.gameObject.SetActive(false);

                //reset respawn here
                if (col.transform.parent.GetComponent<Spawn_Manager>())
                    col.transform.parent.GetComponent<Spawn_Manager>().StartRespawn();
            }
            else
            {
                m_ParticleManager.PlayObstacleWoodParticle();
                m_SoundManager.PlayWoodObstacleSound();

                GameMenu_Controller.instance.SaveMe();
                m_SoundManager.StopMagnetLoop();
            }
        }

        if (col.tag == "ObstacleStone")
        {
            if (Game_Logic.instance.IsShielded)
            {
                GameMenu_Controller.instance.PowerUpTimerController(1, 0);
                Game_Logic.instance.IsShielded = false;
                // Stone obstacles sit one level deeper, so their spawner is looked up on the
                // grandparent.
                col.gameObject.SetActive(false);

                //reset respawn here
                if (col.transform.parent.parent.GetComponent<Spawn_Manager>())
                    col.transform.parent.parent.GetComponent<Spawn_Manager>().StartRespawn();
            }
            else
            {
                m_ParticleManager.PlayObstacleStoneParticle();
                m_SoundManager.PlayStoneObstacleSound();

                GameMenu_Controller.instance.SaveMe();
                m_SoundManager.StopMagnetLoop();
            }
        }

        if (col.tag == "Challenge")
        {
            col.gameObject.SetActive(false);
            // Challenge items only raise the count and show a message through a coroutine; no
            // respawn is started.
            Game_Logic.instance.m_ChallengeItem += 1;

            StartCoroutine(Game_Logic.instance.ChallengeItemCollected("Item collected"));
        }

        if (col.tag == "RareChest")
        {
            m_SoundManager.PlayChestSound();
            m_ParticleManager.PlayChestParticle();
            col.gameObject.SetActive(false);
            // The chest's parent is required to carry a Spawn_Manager.
            Game_Logic.instance.m_RareChest += 1;

            //reset respawn here
            col.transform.parent.GetComponent<Spawn_Manager>().StartRespawn();
        }

        if (col.tag == "Puncheable")
        {
            // Within 1 s of a punch the obstacle is broken and the method returns. Otherwise it
            // acts like any obstacle, with the shield taking the hit first.
            if (m_Punched)
            {
                m_SoundManager.PlayHeadPunchSound();
                m_ParticleManager.PlayHeadPunchParticle();
                col.gameObject.SetActive(false);

                if (col.transform.parent.parent.GetComponent<Spawn_Manager>())
                    col.transform.parent.parent.GetComponent<Spawn_Manager>().StartRespawn();

                return;
            }
            else
            {
                if (Game_Logic.instance.IsShielded)
                {
                    GameMenu_Controller.instance.PowerUpTimerController(1, 0);
                    Game_Logic.instance.IsShielded = false;
                    col.gameObject.SetActive(false);

                    //reset respawn here
                    if (col.transform.parent.parent.GetComponent<Spawn_Manager>())
                        col.transform.parent.parent.GetComponent<Spawn_Manager>().StartRespawn();
                }
                else
                {
                    m_SoundManager.PlayWoodObstacleSound();
                    GameMenu_Controller.instance.SaveMe();
                    m_SoundManager.StopMagnetLoop();
                }
            }
        }

        if (col.tag == "UnderSlide")
        {
            // The hit counts only outside the 0.6 s slide window.
            if (m_IsSliding) { return; }

            if (Game_Logic.instance.IsShielded)
            {
                GameMenu_Controller.instance.PowerUpTimerController(1, 0);
                Game_Logic.instance.IsShielded = false;
                col.gameObject.SetActive(false);
            }
            else
            {
                m_ParticleManager.PlayObstacleWoodParticle();
                m_SoundManager.PlayWoodObstacleSound();
                GameMenu_Controller.instance.SaveMe();
                m_SoundManager.StopMagnetLoop();
                anim.Play("SlideDeath");
            }
        }

        //fall down
        if (col.tag == "FallDown")
        {
            if (Game_Logic.instance.IsShielded)
            {
                GameMenu_Controller.instance.PowerUpTimerController(1, 0);
                Game_Logic.instance.IsShielded = false;
                col.gameObject.SetActive(false);
            }
            else
            {
                GameMenu_Controller.instance.SaveMe();
                m_SoundManager.StopMagnetLoop();
                // Drops the ground 4 units so the runner falls. m_GroundPosition keeps the
                // original spot for a continue.
                m_Ground.transform.position = new Vector3(m_Ground.transform.position.x, m_Ground.transform.position.y - 4f, m_Ground.transform.position.z);
            }
        }


    }

    void Update()
    {
        if (Game_Logic.instance.m_IsDead || !GameSaves.GameStart || GameSaves.SaveMe)
        {
            return;
        }

        //check for collisions(grounded?)
        m_Grounded = Physics.Linecast(new Vector3(transform.position.x, transform.position.y + 0.1f, transform.position.z), new Vector3(transform.position.x, transform.position.y - 0.101f, transform.position.z));

        // The grounded line cast above runs from 0.1 above the pivot to 0.101 below it, so any
        // collider within about 0.1 of the feet counts as ground. The timers tick before input is
        // read, so a punch or slide started by this frame's input starts counting next frame.
        HeadBumpChecker();

        SlideTimer();

        _TapTimer += Time.deltaTime;

        // While paused, the runner is treated as airborne for sound and animation even if it is
        // standing.
        if (m_Grounded && !GameMenu_Controller.instance.m_IsPaused)
        {
            if (!landingPlayed)
            {
                m_SoundManager.PlayLandSound();
                landingPlayed = true;
            }

            // Both velocities are zeroed on the ground before input is read, so a jump force added
            // later in this frame is not wiped in the same frame.
            anim.SetBool("Grounded", true);
            //stop movement after falling (when mesh alignment is below 0 by 0.01f or smth).
            body.velocity = Vector3.zero;
            body.angularVelocity = Vector3.zero;
        }
        else
        {
            landingPlayed = false;
            anim.SetBool("Grounded", false);
        }

        if (!GameSaves.GameStart)
        {
            return;
        }

        if (Input.touchCount > 0)
        {
            // Only the first touch is read; other fingers are ignored.
            Touch touch = Input.touches[0];

            switch (touch.phase)
            {
                case TouchPhase.Began:

                    SwipeStartPos = touch.position;

                    // double-tap, Punch

                    _CanSwipe = true;
                    // A double tap is a touch that starts within 0.3 s of the previous touch and
                    // within dragDistance of it horizontally. _TapTimer restarts on every touch
                    // start.
                    if (_TapTimer <= 0.3f && Mathf.Abs(_LastTouch.x - SwipeStartPos.x) < dragDistance)
                    {
                        Swipe(4); // Punch
                    }
                    _LastTouch = touch.position;
                    _TapTimer = 0f;
                    break;

                case TouchPhase.Canceled: break;

                case TouchPhase.Ended:
                    break;

                case TouchPhase.Moved:

                    // A swipe needs more than dragDistance on either axis; the larger axis then
                    // decides horizontal or vertical.
                    if (Mathf.Abs(touch.position.x - SwipeStartPos.x) > dragDistance || Mathf.Abs(touch.position.y - SwipeStartPos.y) > dragDistance)
                    {
                        // _CanSwipe lets only one swipe through per touch until a new touch begins.
                        if (_CanSwipe)
                        {
                            if (Mathf.Abs(touch.position.x - SwipeStartPos.x) > Mathf.Abs(touch.position.y - SwipeStartPos.y))
                            {
                                if (touch.position.x > SwipeStartPos.x)
                                {
                                    _CanSwipe = false;
                                    Swipe(2); // right
                                    anim.Play("Right");
                                    // The stored tap moves to the screen origin, so the next tap
                                    // is matched against x = 0 rather than this swipe's start.
                                    _LastTouch = new Vector3();
                                }
                                else
                                {
                                    _CanSwipe = false;
                                    Swipe(3); // left
                                    anim.Play("Left");
                                    _LastTouch = new Vector3();
                                }
                            }
                            else
                            {
                                // An upward swipe jumps only when grounded. An upward swipe in the
                                // air goes to Crouch, as does any downward swipe.
                                if (touch.position.y > SwipeStartPos.y && m_Grounded)
                                {
                                    _CanSwipe = false;
                                    Swipe(0); // jump
                                    anim.Play("Jump");
                                    _LastTouch = new Vector3();
                                }
                                else
                                {
                                    _CanSwipe = false;
                                    Swipe(1); // crouch
                                    _LastTouch = new Vector3();
                                }
                            }
                        }
                    }

                    break;

                default: break;
            }
        }

        // Eases toward the lane x: each frame covers Time.deltaTime * m_Speed of the remaining
        // gap, so 0.016 s at speed 10 moves 16% of it. Adjustment stops once within 0.01.
        if (Mathf.Abs(transform.position.x - m_XPositions[(int)m_CurrentXPosition]) > 0.01f)
        {
            transform.position = Vector3.Lerp(transform.position, new Vector3(m_XPositions[(int)m_CurrentXPosition], transform.position.y, transform.position.z), Time.deltaTime * m_Speed);
        }
    }

    /// <summary>
    /// Two separate clocks: m_Punched stays on for 1 s after a punch, while m_CanPunch stays off
    /// for 2 s, so punches come at most every 2 s.
    /// </summary>
    public void HeadBumpChecker()
    {
        if (m_Punched)
        {
            m_HeadBumpTimer += Time.deltaTime;

            if (m_HeadBumpTimer >= 1f)
            {
                m_Punched = false;
                m_HeadBumpTimer = 0;
            }
        }

        if (!m_CanPunch)
        {
            m_HeadBumpCD += Time.deltaTime;

            if (m_HeadBumpCD >= 2f)
            {
                m_CanPunch = true;
                m_HeadBumpCD = 0;
            }
        }
    }

    /// <summary>
    /// Same pattern as the punch: a slide lasts 0.6 s, and a new one can start 1 s after the last.
    /// </summary>
    public void SlideTimer()
    {
        if (m_IsSliding)
        {
            m_SlideTimer += Time.deltaTime;

            if (m_SlideTimer >= 0.6f)
            {
                m_IsSliding = false;
                m_SlideTimer = 0;
            }
        }

        if (!m_CanSlide)
        {
            m_CanSlideCD += Time.deltaTime;

            if (m_CanSlideCD >= 1f)
            {
                m_CanSlide = true;
                m_CanSlideCD = 0;
            }
        }
    }

    /// <summary>
    /// Maps Update's gesture codes: 0 jump, 1 crouch, 2 right, 3 left, 4 punch. Right passes 0 to
    /// LeftRight and left passes 1.
    /// </summary>
    private void Swipe(int swipeID)
    {
        switch (swipeID)
        {
            case 0:
                // jump
                Jump();
                break;

            case 1:
                Crouch();
                break;

            case 2:
                LeftRight(0);
                break;

            case 3:
                LeftRight(1);
                break;

            case 4:
                // double-tap
                Punch();
                break;
        }
    }

    /// <summary>
    /// num 0 moves one lane right and 1 moves one lane left; from the outer lane in that direction
    /// the lane stays. The side-step sound plays on every call, including when the lane does not
    /// change.
    /// </summary>
    public void LeftRight(int num)
    {
        if (num == 0) //right
        {
            if (m_CurrentXPosition == E_XPosition.Center || m_CurrentXPosition == E_XPosition.Left)
            {
                if (m_CurrentXPosition == E_XPosition.Center)
                    m_CurrentXPosition = E_XPosition.Right;
                else
                    m_CurrentXPosition = E_XPosition.Center;

            }
        }

        if (num == 1) //left
        {
            if (m_CurrentXPosition == E_XPosition.Center || m_CurrentXPosition == E_XPosition.Right)
            {
                if (m_CurrentXPosition == E_XPosition.Center)
                    m_CurrentXPosition = E_XPosition.Left;
                else
                    m_CurrentXPosition = E_XPosition.Center;
            }
        }

        m_SoundManager.PlaySideStepSound();

    }



    /// <summary>
    /// Ignored during the 2 s cooldown; otherwise opens the 1 s window in which Puncheable
    /// obstacles break.
    /// </summary>
    public void Punch()
    {
        if (m_CanPunch)
        {
            m_Punched = true;
            m_CanPunch = false;
            anim.Play("Head");
        }
    }

    /// <summary>
    /// Counts toward the jump mission and adds one upward force scaled by m_JumpPower; Update calls
    /// it only when grounded.
    /// </summary>
    public void Jump()
    {
        m_MissionJump++;

        //play jump sound
        m_SoundManager.PlayJumpSound();

        body.AddForce(Vector3.up * m_JumpPower);

        m_CanGoDown = true; //Start jumping, we can detect double tap
    }

    /// <summary>
    /// In the air after a jump, the first call pushes the body down and returns to the run
    /// animation. In every other case it counts a crouch for the mission, even during the slide
    /// cooldown, and starts a slide only if that cooldown has ended.
    /// </summary>
    public void Crouch()
    {
        //cancel double jump here
        if (!m_Grounded && m_CanGoDown)
        {
            m_CanGoDown = false;
            body.AddForce(Vector3.down * m_PushDownPower);
            anim.Play("Run");
        }
        else
        {
            m_MissionCrouch++;

            if (m_CanSlide)
            {
                m_IsSliding = true;
                m_CanSlide = false;
                anim.Play("Slide");
                m_ParticleManager.PlayCrouchParticle();
                m_SoundManager.PlayCrouchSound();
            }
        }
    }

    /// <summary>
    /// Passes straight to the Animator as a bool parameter of the given name.
    /// </summary>
    public void PlayAnimation(string _AnimName, bool _Play)
    {
        anim.SetBool(_AnimName, _Play);
    }
}
