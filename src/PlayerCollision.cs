/*
 * Reports trigger contacts to PlayerController and HealthSystem. The four corner tags set or clear
 * the matching position flags, and Obstacle and ObstacleKnob hits cost one health. A one-second
 * damageShield blocks repeat hits. The last point of health lost to an Obstacle plays the lose
 * animation with delayed pop and fall sounds instead.
 */
using System.Collections;
using UnityEngine;

public class PlayerCollision : MonoBehaviour
{
    bool damageShield = false;

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("TopLeft"))
        {
            PlayerController.instance.isTopLeft = true;
        }
        if (collision.gameObject.CompareTag("TopRight"))
        {
            PlayerController.instance.isTopRight = true;
        }
        if (collision.gameObject.CompareTag("BottomLeft"))
        {
            PlayerController.instance.isBottomLeft = true;
        }
        if (collision.gameObject.CompareTag("BottomRight"))
        {
            PlayerController.instance.isBottomRight = true;
        }
        // This is checked before the health == 1 branch. With 2 health it drops health to 1 and
        // raises the shield, so the next branch cannot also fire in the same call.
        if (collision.gameObject.CompareTag("Obstacle") && damageShield == false && HealthSystem.instance.health > 1)
        {
            FindObjectOfType<AudioManager>().Play("Damage");
            damageShield = true;
            HealthSystem.instance.health -= 1;
            PlayerController.instance.playerAnimator.Play("Damage");
            StartCoroutine(DamageShield());
            
        }

        // The final hit raises no shield and plays no Damage sound; health 0 makes GameManager
        // flag game over on its next Update.
        if (collision.gameObject.CompareTag("Obstacle") && damageShield == false && HealthSystem.instance.health == 1)
        {
            HealthSystem.instance.health -= 1;
            PlayerController.instance.playerAnimator.Play("Lose");
            StartCoroutine(PlayPopSound());
            StartCoroutine(PlayFallingSound());

        }
        if (collision.gameObject.CompareTag("ObstacleKnob") && damageShield == false)
        {
            // EndMinigameBad runs before the subtraction, so it sees the health from before this
            // hit.
            KnobMiniGame.instance.EndMinigameBad();
            damageShield = true;
            FindObjectOfType<AudioManager>().Play("Damage");
            HealthSystem.instance.health -= 1;
            PlayerController.instance.playerAnimator.Play("Damage");
            StartCoroutine(DamageShield());

        }
    }
    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("TopLeft"))
        {
            PlayerController.instance.isTopLeft = false;
        }
        if (collision.gameObject.CompareTag("TopRight"))
        {
            PlayerController.instance.isTopRight = false;
        }
        if (collision.gameObject.CompareTag("BottomLeft"))
        {
            PlayerController.instance.isBottomLeft = false;
        }
        if (collision.gameObject.CompareTag("BottomRight"))
        {
            PlayerController.instance.isBottomRight = false;
        }
    }

    /// <summary>
    /// Clears the shield one second after a damaging hit.
    /// </summary>
    IEnumerator DamageShield()
    {
        yield return new WaitForSeconds(1f);
        damageShield = false;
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
