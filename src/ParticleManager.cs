/*
 * Holds eight scene particle systems and gives each a play and a stop method, reached by other
 * scripts through the static s_Instance. The first instance to run Start keeps the handle and
 * survives scene loads; later ones remove themselves.
 */
using UnityEngine;

public class ParticleManager : MonoBehaviour {

    public ParticleSystem m_Crouch, m_HeadPunch, m_ObstacleStone, m_ObstacleWood, m_Chest, m_DoubleCoin, m_MagnetLoop, m_ShieldLoop;
    /// <summary>
    /// Set in Start, not Awake, so it is still null while other scripts run Awake.
    /// </summary>
    public static ParticleManager s_Instance;

	// Use this for initialization
	void Start () {
        // DontDestroyOnLoad on a component keeps its whole GameObject across scene loads. A later
        // copy destroys only this component, so its GameObject and particle systems stay in that
        // scene.
        if (s_Instance == null)
        {
            s_Instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            Destroy(this);
        }
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void PlayCrouchParticle()
    {
        m_Crouch.Play();
    }

    public void StopCrouchParticle()
    {
        m_Crouch.Stop();
    }

    public void PlayHeadPunchParticle()
    {
        m_HeadPunch.Play();
    }

    public void StopHeadPunchParticle()
    {
        m_HeadPunch.Stop();
    }

    public void PlayObstacleWoodParticle()
    {
        m_ObstacleWood.Play();
    }

    public void StopObstacleWoodParticle()
    {
        m_ObstacleWood.Stop();
    }

    public void PlayObstacleStoneParticle()
    {
        m_ObstacleStone.Play();
    }

    public void StopObstacleStoneParticle()
    {
        m_ObstacleStone.Stop();
    }

    public void PlayChestParticle()
    {
        m_Chest.Play();
    }

    public void StopChestParticle()
    {
        m_Chest.Stop();
    }

    public void PlayDoubleCoinParticle()
    {
        m_DoubleCoin.Play();
    }

    public void StopDoubleCoinParticle()
    {
        m_DoubleCoin.Stop();
    }

    public void PlayMagnetParticle()
    {
        m_MagnetLoop.Play();
    }

    public void StopMagnetParticle()
    {
        m_MagnetLoop.Stop();
    }

    public void PlayShieldParticle()
    {
        m_ShieldLoop.Play();
    }

    public void StopShieldParticle()
    {
        m_ShieldLoop.Stop();
    }


}
