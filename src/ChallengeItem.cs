/*
 * Hides its object when no challenge is allowed, or once ChallengeProgress reaches the target in
 * Challenge[0], for example at 30 when that field is "30".
 */
using UnityEngine;

public class ChallengeItem : MonoBehaviour
{
    private void Start()
    {
        if (!GameSaves.CanDoChallenge)
        {
            gameObject.SetActive(false);
        }
    }

    private void Update()
    {
        if (GameSaves.ChallengeProgress >= int.Parse(GameSaves.Challenge[0]))
        {
            gameObject.SetActive(false);
        }
    }
}
