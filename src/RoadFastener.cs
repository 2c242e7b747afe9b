/*
 * Speeds up every road chunk under this object by adding m_Speed to each child's direction.z. It
 * stops once child 1's value is at or below m_MaxSpeed, and every child must carry a
 * RoadController.
 */
using UnityEngine;

public class RoadFastener : MonoBehaviour
{
    public static RoadFastener instance;

    public float m_Speed, m_MaxSpeed;

    void Awake()
    {
        instance = this;
    }

    public void MakeFaster()
    {
        // With direction.z at -39.5, m_MaxSpeed -40 and m_Speed -1, one more call runs and leaves
        // -40.5.
        if (transform.GetChild(1).gameObject.GetComponent<RoadController>().direction.z <= m_MaxSpeed)
        {
            return;
        }

        //Increase the road's speed
        for (int i = 0; i < transform.childCount; i++)
        {
            GameObject _RoadParts = transform.GetChild(i).gameObject;
            _RoadParts.GetComponent<RoadController>().direction.z = _RoadParts.GetComponent<RoadController>().direction.z + m_Speed;
        }
    }
}
