using System.Collections;
using UnityEngine;

/// <summary>
/// Snooze round: the alarm rings while the hand sweeps to and fro along the bar, over the snooze
/// button. HandCollision tells a hit from a miss and ends the round through this class.
/// </summary>
public class SnoozeMiniGame : MonoBehaviour
{
    public static SnoozeMiniGame instance;

    [HideInInspector]
    public bool canPlay;

    [Header("Hand")]
    public Transform hand;
    public Transform barStart;
    public Transform barEnd;
    public float handSpeed = 3f;

    private Transform handTarget;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        if (!canPlay)
        {
            return;
        }

        hand.position = Vector3.MoveTowards(hand.position, handTarget.position, handSpeed * Time.deltaTime);

        // The hand turns back at each end of the bar.
        if (Vector3.Distance(hand.position, handTarget.position) < 0.01f)
        {
            handTarget = handTarget == barEnd ? barStart : barEnd;
        }
    }

    public void StartSnoozeMiniGame()
    {
        FindObjectOfType<AudioManager>().Play("Alarm");
        hand.position = barStart.position;
        handTarget = barEnd;
        canPlay = true;
    }

    /// <summary>
    /// Started on the hand. The short wait lets BarBG's HandPress play before the bar is switched
    /// off, which also ends this coroutine.
    /// </summary>
    public IEnumerator EndSuccessSnoozeStage()
    {
        yield return new WaitForSeconds(0.5f);
        HandBack();
    }

    public void EndBadSnoozeStage()
    {
        canPlay = false;
        FindObjectOfType<AudioManager>().Stop("Alarm");

        // On the last heart HandCollision takes it and plays Lose itself. The round then stays up
        // until GameOverScreen loads, so the hand's Pop and Fall coroutines still play.
        if (HealthSystem.instance.health > 1)
        {
            HealthSystem.instance.health -= 1;
            PlayerController.instance.playerAnimator.Play("Damage");
            HandBack();
        }
    }

    /// <summary>
    /// Hands control back to GameManager as the other rounds do; the pause runs on GameManager
    /// because the snooze objects are switched off here.
    /// </summary>
    void HandBack()
    {
        GameManager.instance.miniGamePlayed = 0;
        GameManager.instance.snoozeMiniGame.SetActive(false);
        GameManager.instance.snoozeBar.SetActive(false);
        GameManager.instance.StartCoroutine(GameManager.instance.PauseBetweenMiniGames());
    }
}
