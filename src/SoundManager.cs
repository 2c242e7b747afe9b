/*
 * Plays the game's music and effects through AudioSources set per sound in the inspector. The
 * first instance is kept across scene loads. UpdateStatus reads the sound and music switches from
 * GameSaves, and each effect method returns early while sound is off. Update fades the music in,
 * filters it while paused or after game over, and loops it back to m_loopTime just before the clip
 * ends. The footstep loop is stopped around one-shot effects and restarted by several of them.
 */
using UnityEngine;
using System;

public class SoundManager : MonoBehaviour
{
    [Serializable]
    public class Sound
    {
        /// <summary>
        /// Effects play clip 0 or a random clip, so each array needs at least one clip.
        /// </summary>
        public AudioClip[] clip;
        public AudioSource source;
    }

    public Sound m_GameMusic;
    public Sound m_Footsteps;
    public Sound m_Sidesteps;
    public Sound m_HeadPunch;
    public Sound m_Jump;
    public Sound m_Crouch;
    public Sound m_Land;
    public Sound m_CoinPickup;
    public Sound m_ObstacleWood;
    public Sound m_ObstacleStone;
    public Sound m_ItemPickup;

    public Sound m_MagnetPickup;
    public Sound m_MagnetLoop;
    /// <summary>
    /// Target volume for the magnet loop fade-in.
    /// </summary>
    public float MagnetDefSoundVolume;

    public Sound m_ShieldPickup;
    public Sound m_ChestPickup;
    public Sound m_DoubleCoinsPickup;

    public Sound m_ButtonSimple, m_ButtonCoin;

    private bool isSoundOn;
    public bool IsSoundOn
    {
        get { return isSoundOn; }
    }
    private bool bStopMusic;
    private bool bActiveLowAndHighPassFilter;

    public bool b_PlayGameMusic = true;

    /// <summary>
    /// Volume added every 0.1 s while the magnet loop fades in.
    /// </summary>
    public float MagnetVolumeUpDelta = 0.1f;
    /// <summary>
    /// When playback is within cutTime of the music clip's end, it jumps back to m_loopTime.
    /// </summary>
    public float m_loopTime;
    public float cutTime = 0.1f;

    public static SoundManager s_Instance;
    private float initialMusicVolume;

    void Start()
    {
        if (s_Instance == null)
        {
            s_Instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            // Only this component is destroyed, not its GameObject; destruction waits until the
            // end of the frame, so UpdateStatus below still runs.
            Destroy(this);
        }



        UpdateStatus();
    }

    void Update()
    {
        if (m_GameMusic.source.volume < initialMusicVolume)
        {
            // Fades in at one third per second, so a target of 0.6 is reached in about 1.8 s.
            m_GameMusic.source.volume += Time.deltaTime / 3.0f;
        }

        if (GameSaves.GameOver || GameMenu_Controller.instance.m_IsPaused)
        {
            // The flag switches the filters once per change of state rather than every frame; both
            // filters must exist on the music object.
            if (!bActiveLowAndHighPassFilter)
            {
                bActiveLowAndHighPassFilter = true;
                AudioLowPassFilter tAudioLowPassFilter = m_GameMusic.source.gameObject.GetComponent<AudioLowPassFilter>();
                AudioHighPassFilter tAudioHighPassFilter = m_GameMusic.source.gameObject.GetComponent<AudioHighPassFilter>();
                if (tAudioLowPassFilter && tAudioHighPassFilter)
                {
                    tAudioLowPassFilter.enabled = true;
                    tAudioHighPassFilter.enabled = true;
                }
            }
        }
        else if (bActiveLowAndHighPassFilter)
        {
            bActiveLowAndHighPassFilter = false;

            AudioLowPassFilter tAudioLowPassFilter = m_GameMusic.source.gameObject.GetComponent<AudioLowPassFilter>();
            AudioHighPassFilter tAudioHighPassFilter = m_GameMusic.source.gameObject.GetComponent<AudioHighPassFilter>();
            if (tAudioLowPassFilter && tAudioHighPassFilter)
            {
                tAudioLowPassFilter.enabled = false;
                tAudioHighPassFilter.enabled = false;
            }
        }

        // With a 120 s clip and cutTime 0.1, playback that reaches 119.9 s restarts from
        // m_loopTime.
        if (m_GameMusic.source.time >= m_GameMusic.source.clip.length - cutTime)
        {
            m_GameMusic.source.time = m_loopTime;
            m_GameMusic.source.Play();
        }
    }
    public void UpdateStatus()
    {
        if (GameSaves.Sound)
        {
            isSoundOn = true;
        }
        else
        {
            isSoundOn = false;
        }

        if (GameSaves.Music)
        {
            bStopMusic = false;
        }
        else
        {
            bStopMusic = true;
        }

        // The first call takes the inspector volume as the fade target and mutes the music so that
        // Update fades it in. An inspector volume of zero is captured again on each call.
        if (initialMusicVolume == 0)
        {
            initialMusicVolume = m_GameMusic.source.volume;
            m_GameMusic.source.volume = 0;
        }
        if (bStopMusic)
        {
            if (m_GameMusic.source.isPlaying)
            {
                m_GameMusic.source.Pause();
            }
        }
        else
        {
            if (!m_GameMusic.source.isPlaying)
            {
                m_GameMusic.source.Play();
            }
        }
    }

    public void PlayLandSound()
    {
        if (!isSoundOn)
        {
            return;
        }

        PlayFootStepSound();
    }

    public void PlayCoinPickUpSound(int indx)
    {
        if (!isSoundOn)
        {
            return;
        }

        // Out-of-range indices use the last clip: with 3 clips, index 5 plays clip 2.
        if (indx >= m_CoinPickup.clip.Length)
        {
            indx = m_CoinPickup.clip.Length - 1;
        }

        m_CoinPickup.source.PlayOneShot(m_CoinPickup.clip[indx]);
    }

    public void PlayJumpSound()
    {
        if (!isSoundOn)
        {
            return;
        }

        StopFootStepSound();
        m_Jump.source.PlayOneShot(m_Jump.clip[UnityEngine.Random.Range(0, m_Jump.clip.Length)]);
    }

    public void PlayCrouchSound()
    {
        if (!isSoundOn)
        {
            return;
        }

        StopFootStepSound();
        m_Crouch.source.PlayOneShot(m_Crouch.clip[UnityEngine.Random.Range(0, m_Crouch.clip.Length)]);
        // Footsteps resume 0.5 s after a crouch, called by method name.
        Invoke("PlayFootStepSound", 0.5f);
    }

    public void PlayWoodObstacleSound()
    {
        if (!isSoundOn)
        {
            return;
        }

        StopFootStepSound();
        m_ObstacleWood.source.PlayOneShot(m_ObstacleWood.clip[0]);
    }

    public void PlayStoneObstacleSound()
    {
        if (!isSoundOn)
        {
            return;
        }

        StopFootStepSound();
        m_ObstacleStone.source.PlayOneShot(m_ObstacleStone.clip[0]);
    }

    public void PlayMagnetGetSound()
    {
        if (!isSoundOn)
        {
            return;
        }

        m_MagnetPickup.source.PlayOneShot(m_MagnetPickup.clip[0]);
        // Starts the loop and raises its volume every 0.1 s by MagnetVolumeUpDelta.
        m_MagnetLoop.source.Play();
        InvokeRepeating("LoopMagnetFadeIn", 0f, 0.1f);
    }

    public void StopMagnetLoop()
    {
        CancelInvoke("LoopMagnetFadeIn");
        // Zero volume makes the next pickup fade in from silence; this runs even when sound is
        // off.
        m_MagnetLoop.source.volume = 0;
        m_MagnetLoop.source.Stop();
    }

    public void LoopMagnetFadeIn()
    {
        if (!isSoundOn)
        {
            return;
        }

        // Once the set volume is reached, the fade stops there.
        if (m_MagnetLoop.source.volume >= MagnetDefSoundVolume)
        {
            m_MagnetLoop.source.volume = MagnetDefSoundVolume;
            CancelInvoke("LoopMagnetFadeIn");
            return;
        }

        // From zero, with a 0.1 step and a 0.35 target, volume goes 0.1, 0.2, 0.3, 0.4, and the
        // next tick clamps it to 0.35.
        m_MagnetLoop.source.volume += MagnetVolumeUpDelta;
    }

    public void PlayShieldSound()
    {
        if (!isSoundOn)
        {
            return;
        }

        m_ShieldPickup.source.PlayOneShot(m_ShieldPickup.clip[0]);
    }

    public void PlayChestSound()
    {
        if (!isSoundOn)
        {
            return;
        }

        m_ChestPickup.source.PlayOneShot(m_ChestPickup.clip[0]);
    }

    public void PlayDoubleCoinsSound()
    {
        if (!isSoundOn)
        {
            return;
        }

        m_DoubleCoinsPickup.source.PlayOneShot(m_DoubleCoinsPickup.clip[0]);
    }

    public void PlayButtonClickSimpleSound()
    {
        if (!isSoundOn)
        {
            return;
        }

        m_ButtonSimple.source.PlayOneShot(m_ButtonSimple.clip[0]);
    }

    public void PlayButtonClickCoinSound()
    {
        if (!isSoundOn)
        {
            return;
        }

        m_ButtonCoin.source.PlayOneShot(m_ButtonCoin.clip[0]);
    }


    public void PlaySideStepSound()
    {
        if (!isSoundOn)
        {
            return;
        }

        // The footstep loop restarts from its beginning once the side-step clip starts.
        StopFootStepSound();
        m_Sidesteps.source.PlayOneShot(m_Sidesteps.clip[UnityEngine.Random.Range(0, m_Sidesteps.clip.Length)]);
        PlayFootStepSound();
    }

    public void PlayFootStepSound()
    {
        if (!isSoundOn)
        {
            return;
        }

        m_Footsteps.source.Play();
    }

    public void StopFootStepSound()
    {
        // Stops regardless of the sound switch, so footsteps also halt when sound is off.
        m_Footsteps.source.Stop();
    }

    public void PlayHeadPunchSound()
    {
        if (!isSoundOn)
        {
            return;
        }

        StopFootStepSound();
        m_HeadPunch.source.PlayOneShot(m_HeadPunch.clip[UnityEngine.Random.Range(0, m_HeadPunch.clip.Length)]);
        PlayFootStepSound();
    }
}
