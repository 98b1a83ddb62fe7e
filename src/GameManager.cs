/*
 * Drives the round loop. PauseBetweenMiniGames waits five seconds, adds a point and picks
 * mini-game 1, 2 or 3. Update then activates that game once and clears miniGame to 0, while
 * miniGamePlayed keeps the running game until its script sets it back to 0 and restarts the pause.
 * Update also shows the score and switches to game over once health falls below 1.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;

    public GameObject dodgeMiniGame;
    public GameObject snoozeMiniGame;
    public GameObject snoozeBar;
    public GameObject knobMiniGame;

    public int[] currentMiniGame;
    public int miniGame;
    public int miniGamePlayed;

    public bool isGameOver;
    public TextMeshProUGUI scoreText;
    public int score;


    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        StartCoroutine(PauseBetweenMiniGames());
    }

    void Update()
    {
        scoreText.text = "Score: " + score.ToString();

        // This branch runs every frame after game over, stopping the theme and starting another
        // LoadGameOverScene each time.
        if (isGameOver)
        {
            FindObjectOfType<AudioManager>().Stop("Theme");
            StartCoroutine(LoadGameOverScene());
            dodgeMiniGame.SetActive(false);
            return;
        }

        if(HealthSystem.instance.health < 1)
        {
            isGameOver = true;
        }

        Debug.Log(miniGame);

        if (miniGame == 1) //Dodge Mini Game
        {
            dodgeMiniGame.SetActive(true);
            DodgeMiniGame.instance.StartNextStage();

            PlayerController.instance.playerAnimator.Play("DodgeIdle");

            PlayerController.instance.randomPos = Random.Range(1, 5);

            // randomPos is 1 to 4 because the max is exclusive: 3 or 4 targets the top-left spot
            // and 1 or 2 the bottom-right, an even split.
            if (PlayerController.instance.randomPos > 2)
            {
                PlayerController.instance.targetPosition = PlayerController.instance.topLeftPos.transform.position;
            }
            
            else
            {
                PlayerController.instance.targetPosition = PlayerController.instance.bottomRightPos.transform.position;
            }

            // Cleared so the game starts only once; miniGamePlayed still marks it as running.
            miniGame = 0;
        }

        if (miniGame == 2) //Snooze Bar
        {
            snoozeMiniGame.SetActive(true);
            snoozeBar.SetActive(true);
            SnoozeMiniGame.instance.StartSnoozeMiniGame();
            miniGame = 0;
        }


        if (miniGame == 3) //Knob
        {
            knobMiniGame.SetActive(true);
            KnobMiniGame.instance.StartKnobMiniGame();
            miniGame = 0;
        }
    }

    public IEnumerator PauseBetweenMiniGames() //1 = dodge 2 = snooze 3 = knob
    { 
        yield return new WaitForSeconds(5f);
        score++;
        // The int max is exclusive, so this call yields 1, 2 or 3.
        miniGame = Random.Range(1, 4);
        miniGamePlayed = miniGame;
    }

    public IEnumerator LoadGameOverScene()
    {
        yield return new WaitForSeconds(5f);
        SceneManager.LoadScene("GameOverScreen");
    }
}
