/*
 * Moves one road chunk by direction every frame while a run is active. Once the chunk passes z =
 * -112.5 it is moved 200 units ahead and given a new random props set; chunks tagged Starter are
 * destroyed instead.
 */
using UnityEngine;

public class RoadController : MonoBehaviour
{
    public Vector3 direction, LastChunk;
    private GameObject m_SpawnedProps;

    void Start()
    {
        PropsSpawn();
    }

    void Update()
    {
        if (GameSaves.GameStart && !GameSaves.GameOver)
        {
            if (Game_Logic.instance.m_IsDead || GameSaves.SaveMe)
                return;

            transform.Translate(direction * Time.deltaTime);
        }
    }

    public void FixedUpdate()
    {
        if (GameSaves.GameStart && !GameSaves.GameOver && !GameSaves.SaveMe)
        {
            // A chunk reaching z = -113 is moved to z = 87.
            if (transform.position.z <= -112.5f)
            {
                if (gameObject.tag != "Starter")
                {
                    transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + 200f);
                    PropsSpawn();
                }
                else
                    Destroy(gameObject);
            }
        }
    }

    public void PropsSpawn()
    {
        if (m_SpawnedProps != null)
            m_SpawnedProps.SetActive(false);

        // Child 1 holds the prop variants. The previous one is hidden and one random child is
        // shown; the int form of Random.Range excludes the count.
        m_SpawnedProps = gameObject.transform.GetChild(1).GetChild(Random.Range(0, transform.GetChild(1).childCount)).gameObject;
        m_SpawnedProps.SetActive(true);
    }
}
