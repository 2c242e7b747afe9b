/*
 * At Start, activates one randomly chosen child, index 0 to childCount - 1; StartRespawn
 * reactivates that same child five seconds later.
 */
using UnityEngine;
using System.Collections;

public class Spawn_Manager : MonoBehaviour 
{
	int m_Random;
	private void Start()
	{
		m_Random = Random.Range(0, transform.childCount);
		transform.GetChild(m_Random).gameObject.SetActive(true);
	}
	public void StartRespawn()
	{
		StartCoroutine(Respawn());
	}
	public IEnumerator Respawn()
	{
		yield return new WaitForSeconds(5);
		transform.GetChild(m_Random).gameObject.SetActive(true);
	}
}
