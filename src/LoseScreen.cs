/*
 * Plays the game-over sequence on chained coroutines. After 3 s the fall sound plays, 1.5 s later
 * the lights sound, and 1 s later the restart button appears with the call-center sound. Click
 * plays a pop, stops that sound and loads MainMenu.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoseScreen : MonoBehaviour
{
    public Button restartButton;

    void Start()
    {
        // The button stays hidden until the chain ends, 5.5 s after Start.
        restartButton.gameObject.SetActive(false);

        StartCoroutine(WaitForFall());
    }

    IEnumerator WaitForFall()
    {
        yield return new WaitForSeconds(3);
        FindObjectOfType<AudioManager>().Play("GameOverFall");

        StartCoroutine(WaitForLights());
    }
    IEnumerator WaitForLights()
    {
        yield return new WaitForSeconds(1.5f);
        FindObjectOfType<AudioManager>().Play("GameOverLights");

        StartCoroutine(WaitForCallCenter());
    }
    IEnumerator WaitForCallCenter()
    {
        yield return new WaitForSeconds(1);
        restartButton.gameObject.SetActive(true);

        FindObjectOfType<AudioManager>().Play("GameOverCallCenter");


    }
    public void Click()
    {
        FindObjectOfType<AudioManager>().Play("Pop");
        FindObjectOfType<AudioManager>().Stop("GameOverCallCenter");
        SceneManager.LoadScene("MainMenu");
    }
}
