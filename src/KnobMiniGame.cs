/*
 * Runs the knob mini-game. While the mouse button is held, the knob's up axis follows the cursor,
 * and each pass through both rotation windows adds a volume bar. StartKnobMiniGame hides the bars,
 * shows a random head start and raises the shared moveSpeed. Filling every bar calls EndMinigame,
 * while a hit reported by PlayerCollision calls EndMinigameBad. Both clear miniGamePlayed, disable
 * the knob object and restart GameManager's pause, EndMinigameBad only while health remains.
 */
using UnityEngine;

public class KnobMiniGame : MonoBehaviour
{
    public static KnobMiniGame instance;

    public float speed = 10f; // Movement speed

    //CIRCLE STUFF

    private bool isRotating;
    private float startMousePosition;
    public int fullCircles;
    public float timer;
    public float timeToRemove;
    public int stageCounter;
    public float moveSpeed;
    public bool knobCanPlay;
    [SerializeField] private bool halfCircle;
    [SerializeField] private bool fullCircle;

    public GameObject[] volumeBars; // Assign the 5 bars in the inspector
    private int currentBars = 0;     // How many bars are currently shown
    private int totalBars;       // Total number of bars

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        if(HealthSystem.instance.health < 1)
        {
            PlayerController.instance.waitedForEnd = true;
        }

        if (GameManager.instance.isGameOver)
        {
            
            return;
        }

        // rotation is a quaternion, so for a pure Z rotation .z is sin(angle/2). A value of 0.98
        // to 0.99 means about 157 to 164 degrees, and 0.01 to 0.10 about 1 to 11 degrees. Both
        // flags must be seen, in either order, before a circle counts.
        if (transform.rotation.z > 0.98f && transform.rotation.z < 0.99f)
        {
            halfCircle = true;
        }

        if (transform.rotation.z < 0.10f && transform.rotation.z > 0.01f)
        {
            fullCircle = true;
        }

        if (fullCircle && halfCircle)
        {
            fullCircles++;
            AddBar();
            fullCircle = false;
            halfCircle = false;

        }

        Debug.Log("Full Circles: " + fullCircles);

        if (Input.GetMouseButtonDown(0))
        {
            isRotating = true;

            startMousePosition = Input.mousePosition.x;
        }
        else if (Input.GetMouseButtonUp(0))
        {
            isRotating = false;

        }

        if (isRotating)
        {
            Vector3 mousePosition = Input.mousePosition;
            mousePosition = Camera.main.ScreenToWorldPoint(mousePosition);
            Vector2 direction = new Vector2(mousePosition.x - transform.position.x, mousePosition.y - transform.position.y);

            // Setting transform.up aims the knob's local Y at the cursor, so the angle comes from
            // the cursor's position rather than from drag distance.
            transform.up = direction;

        }
    }
    public void StartKnobMiniGame()
    {
        totalBars = volumeBars.Length;

        knobCanPlay = true;

        foreach (GameObject bar in volumeBars)
        {
            bar.SetActive(false);
        }

        // The int max is exclusive, so with 5 bars the head start is 1 to 4, which leaves at least
        // one circle to do.
        currentBars = Random.Range(1, totalBars); // Reset visible bars
        // moveSpeed, read by MoveTowardsPlayer, rises by 0.25 each round and caps at 3.
        moveSpeed += 0.25f;
        if(moveSpeed > 3)
        {
            moveSpeed = 3f;
        }
        ShowBars(currentBars);
    }

    void ShowBars(int count)
    {
        for (int i = 0; i < count; i++)
        {
            if (i < volumeBars.Length)
            {
                volumeBars[i].SetActive(true);
            }
        }
    }

    void AddBar()
    {
        // Fills the next hidden index, ignores calls once every bar is shown, and ends the game on
        // the last bar.
        if (currentBars < totalBars)
        {
            volumeBars[currentBars].SetActive(true);
            currentBars++;

            if (currentBars == totalBars)
            {
                EndMinigame(); // Only end when all bars are visible
            }
        }
    }

    void EndMinigame()
    {
        knobCanPlay = false;
        Debug.Log("Minigame Finished! All bars are shown." + stageCounter);
        stageCounter++;
        GameManager.instance.miniGamePlayed = 0;
        GameManager.instance.knobMiniGame.SetActive(false);
        GameManager.instance.StartCoroutine(GameManager.instance.PauseBetweenMiniGames());
    }
    
    public void EndMinigameBad()
    {
        knobCanPlay = false;

        // PlayerCollision calls this before subtracting the hit, so with 1 health left the round
        // is still handed back.
        if(HealthSystem.instance.health >= 1)
        {
            GameManager.instance.miniGamePlayed = 0;
            
            stageCounter++;
            GameManager.instance.knobMiniGame.SetActive(false);
            GameManager.instance.StartCoroutine(GameManager.instance.PauseBetweenMiniGames());
        }
        
        if(HealthSystem.instance.health < 1)
        {
            PlayerController.instance.waitedForEnd = true;
        }
    }
}
