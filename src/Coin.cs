/*
 * While the magnet power-up is on, a coin close enough ahead of the player locks on and then moves
 * toward them each frame. StartRespawn turns its first child back on five seconds later, unless
 * the coin is being pulled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Coin : MonoBehaviour
{
    //Fields
    private int m_Random;
    public float m_GetCoinDistance;
    private float m_Speed = 20.0f;
    private float m_Distance;
    private bool m_Magnited;

    void Start()
    {

    }

    void Update()
    {
        if (Game_Logic.instance.MagnetIsActive)
        {
            // Distance is measured along z only; the check below also rejects coins behind the
            // player, whose negative distance would pass the range test.
            m_Distance = transform.position.z - Player_Controller.instance.gameObject.transform.position.z;
            if (m_Distance <= m_GetCoinDistance && !m_Magnited)
            {
                if (transform.position.z >= Player_Controller.instance.gameObject.transform.position.z)
                {
                    m_Magnited = true;
                }
            }
        }
        // m_Magnited is never cleared here, so a locked coin keeps following the player at m_Speed
        // units per second even after the magnet ends.
        if (m_Magnited)
        {
            transform.position = Vector3.MoveTowards(transform.position, Player_Controller.instance.gameObject.transform.position, Time.deltaTime * m_Speed);
        }
    }

    public void StartRespawn()
    {
        if (m_Magnited)
        {
            return;
        }
        StartCoroutine(Respawn());
    }

    public IEnumerator Respawn()
    {
        yield return new WaitForSeconds(5);
        transform.GetChild(0).gameObject.SetActive(true);
    }
}
