using UnityEngine;

/// <summary>
/// Holds references to gameplay particle systems behind play and stop hooks. The first instance
/// persists across scene loads.
/// </summary>
public class ParticleManager : MonoBehaviour {

    public ParticleSystem m_Crouch, m_HeadPunch, m_ObstacleStone, m_ObstacleWood, m_Chest, m_DoubleCoin, m_MagnetLoop, m_ShieldLoop;
    public static ParticleManager s_Instance;

	// Use this for initialization
	void Start () {
        if (s_Instance == null)
        {
            s_Instance = this;
            // Passing the component to DontDestroyOnLoad keeps its whole GameObject alive.
            DontDestroyOnLoad(this);
        }
        else
        {
            // Only the duplicate component is destroyed. Its GameObject stays in the scene.
            Destroy(this);
        }
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void PlayCrouchParticle()
    {
    }

    public void StopCrouchParticle()
    {
    }

    public void PlayHeadPunchParticle()
    {
    }

    public void StopHeadPunchParticle()
    {
    }

    public void PlayObstacleWoodParticle()
    {
    }

    public void StopObstacleWoodParticle()
    {
    }

    public void PlayObstacleStoneParticle()
    {
    }

    public void StopObstacleStoneParticle()
    {
    }

    public void PlayChestParticle()
    {
    }

    public void StopChestParticle()
    {
    }

    public void PlayDoubleCoinParticle()
    {
    }

    public void StopDoubleCoinParticle()
    {
    }

    public void PlayMagnetParticle()
    {
    }

    public void StopMagnetParticle()
    {
    }

    public void PlayShieldParticle()
    {
    }

    public void StopShieldParticle()
    {
    }


}
