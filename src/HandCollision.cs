using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HandCollision : MonoBehaviour
{
    private Animator barAnimator;
    /// <summary>
    /// Stays false until the hand first leaves an Obstacle, so Space pressed before then costs
    /// nothing; a hit or a miss resets it.
    /// </summary>
    private bool canPunish = false;
    /// <summary>The Obstacle the hand last entered, for the press check in Update.</summary>
    private Collider2D button;

    // Start is called before the first frame update
    void Start()
    {
        barAnimator = GameObject.Find("BarBG").GetComponent<Animator>();

    }

    // Update is called once per frame
    void Update()
    {
        // Trigger callbacks come only on physics steps, which a frame lacks when the frame rate is
        // above the physics rate, so a press over the button on such a frame is checked here.
        if (button != null && GetComponent<Collider2D>().IsTouching(button) && SnoozeMiniGame.instance.canPlay)
        {
            OnTriggerStay2D(button);
        }

        // A miss is Space while canPunish is true. This branch does not lower health itself; only
        // the last-life branch below does.
        if (Input.GetKeyDown(KeyCode.Space) && canPunish && HealthSystem.instance.health > 1)
        {
           
            FindObjectOfType<AudioManager>().Play("Damage");
            FindObjectOfType<AudioManager>().Play("Slap");
            canPunish = false;
            SnoozeMiniGame.instance.EndBadSnoozeStage();
        }

        else if (Input.GetKeyDown(KeyCode.Space) && canPunish && HealthSystem.instance.health == 1)
        {
           
            FindObjectOfType<AudioManager>().Play("Damage");
            FindObjectOfType<AudioManager>().Play("Slap");
            SnoozeMiniGame.instance.EndBadSnoozeStage();
            // Takes health from 1 to 0 before the losing animation and sounds.
            HealthSystem.instance.health = HealthSystem.instance.health - 1;
            PlayerController.instance.playerAnimator.Play("Lose");
            StartCoroutine(PlayPopSound());
            // Both waits start this frame, so Fall plays 1.2 s after Pop.
            StartCoroutine(PlayFallingSound());


        }
    }
    
    /// <summary>
    /// Shares the hit logic with OnTriggerEnter2D, so a press counts on the entry frame or any
    /// later overlapping one.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Obstacle") && Input.GetKeyDown(KeyCode.Space))
        {

            Debug.Log ("Snooze Button ended");
            barAnimator.Play("HandPress");
            FindObjectOfType<AudioManager>().Play("Slap");
            FindObjectOfType<AudioManager>().Stop("Alarm");
            SnoozeMiniGame.instance.canPlay = false;
            canPunish = false;
            StartCoroutine(SnoozeMiniGame.instance.EndSuccessSnoozeStage());


        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Obstacle"))
        {
            button = collision;
        }
        if (collision.gameObject.CompareTag("Obstacle") && Input.GetKeyDown(KeyCode.Space))
        {

            Debug.Log ("Snooze Button ended");
            barAnimator.Play("HandPress");
            FindObjectOfType<AudioManager>().Play("Slap");
            FindObjectOfType<AudioManager>().Stop("Alarm");
            canPunish = false;
            SnoozeMiniGame.instance.canPlay = false;
            StartCoroutine(SnoozeMiniGame.instance.EndSuccessSnoozeStage());

        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Obstacle"))
        {
            canPunish = true;
        }
    }

    IEnumerator PlayPopSound()
    {
        yield return new WaitForSeconds(0.3f);
        FindObjectOfType<AudioManager>().Play("Pop");
    }

    IEnumerator PlayFallingSound()
    {
        yield return new WaitForSeconds(1.5f);
        FindObjectOfType<AudioManager>().Play("Fall");

    }
}
