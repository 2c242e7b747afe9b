using UnityEngine;

public class Power_Ups : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Turns on one random child variant. The children are expected to start inactive.
        if (transform.childCount > 0)
            transform.GetChild(Random.Range(0, transform.childCount)).gameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(new Vector3(15, 30, 45) * Time.deltaTime);
    }
}
