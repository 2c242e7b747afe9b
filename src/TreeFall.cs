/*
 * Plays the parent animator's Tree_Fall clip when the player enters the trigger during a run, and
 * clears CanFall once the game is over.
 */
using UnityEngine;

public class TreeFall : MonoBehaviour 
{
	public Animator anim;
	private void Start()
	{
		anim = gameObject.GetComponentInParent<Animator>();
	}
	private void Update()
	{
		if(GameSaves.GameOver && anim.GetBool("CanFall"))
		{
			anim.SetBool("CanFall", false);
		}
	}
	private void OnTriggerEnter(Collider col)
	{
		if(GameSaves.GameStart && !GameSaves.GameOver && col.tag == "Player")
		{
			anim.Play("Tree_Fall");
		}
	}
}
