/*
 * Plays the menu music on start. When the play button is clicked, it animates the button, swaps
 * the Menu music for Theme and loads SampleScene after a one-second wait.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuHandler : MonoBehaviour
{
    public Animator buttonAnimator;
    
    void Start()
    {
        FindObjectOfType<AudioManager>().Play("Menu");
        buttonAnimator = GameObject.Find("PlayButton").GetComponent<Animator>();
    }
    public void Click()
    {
        buttonAnimator.Play("PressButton");
        FindObjectOfType<AudioManager>().Play("Pop");
        FindObjectOfType<AudioManager>().Play("Theme");
        FindObjectOfType<AudioManager>().Stop("Menu");
        StartCoroutine(LoadMainGame());
        
    }

    IEnumerator LoadMainGame()
    {
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene("SampleScene");
    }
}
