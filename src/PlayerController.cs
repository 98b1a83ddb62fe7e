/*
 * Moves the player between four corner spots during the dodge game and back to an idle spot
 * between games. PlayerCollision keeps the corner flags current. Each W/A/S/D press that is valid
 * from the current corner sets targetPosition, plays a dodge sound and animation, and the player
 * eases toward the target every frame. When miniGamePlayed is 0 it plays Idle and eases to
 * idlePosition instead, and after game over Update does nothing.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public static PlayerController instance;
    public GameObject idlePosition;
    Rigidbody2D playerRb;

    public Animator playerAnimator;

    bool isStartingPos = true;

    /// <summary>
    /// Set and cleared by PlayerCollision as the player enters and leaves the corner triggers; they
    /// decide which keys have any effect.
    /// </summary>
    public bool isTopRight;
    public bool isTopLeft;
    public bool isBottomRight;
    public bool isBottomLeft;
    public bool waitedForEnd;

    [SerializeField]
    private bool isMoving = true;

    private float lerpDuration = 3f; // Duration of the animation
    [SerializeField]
    public GameObject topRightPos;
    [SerializeField]
    public GameObject topLeftPos;
    [SerializeField]
    public GameObject bottomRightPos;
    [SerializeField]
    public GameObject bottomLeftPos;


    /// <summary>
    /// GameManager also sets this when the dodge game starts, which picks a random first corner.
    /// </summary>
    public Vector2 targetPosition;
    private float elapsedTime = 0f;
    public int randomPos;


    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        playerAnimator = GetComponent<Animator>();
        playerRb = GetComponent<Rigidbody2D>();
    }

    void Update()
    {
        if (GameManager.instance.isGameOver) // GAME OVER
        {
            return;
        }

        elapsedTime += Time.deltaTime;
        float t = elapsedTime / lerpDuration;

        // Movement runs only in the dodge game; with miniGamePlayed 2 or 3 neither block runs and
        // the player stays put.
        if (GameManager.instance.miniGamePlayed == 1) //WASD
        {
            // Each key moves from one corner to its neighbour, and a key pointing off the grid,
            // such as W at a top corner, is ignored. If two corner flags are set at once, later
            // checks overwrite targetPosition.
            if (Input.GetKeyDown(KeyCode.W) && isBottomRight == true)
            {
                FindObjectOfType<AudioManager>().Play("Dodge");
                playerAnimator.Play("DodgeUp");
                targetPosition = topRightPos.transform.position;
                isMoving = true;
            }
            if (Input.GetKeyDown(KeyCode.W) && isBottomLeft == true)
            {
                FindObjectOfType<AudioManager>().Play("Dodge");
                playerAnimator.Play("DodgeUp");
                targetPosition = topLeftPos.transform.position;
                isMoving = true;
            }
            if (Input.GetKeyDown(KeyCode.S) && isTopRight == true)
            {
                FindObjectOfType<AudioManager>().Play("Dodge");
                playerAnimator.Play("DodgeDown");
                targetPosition = bottomRightPos.transform.position;
                isMoving = true;
            }
            if (Input.GetKeyDown(KeyCode.S) && isTopLeft == true)
            {
                FindObjectOfType<AudioManager>().Play("Dodge");
                playerAnimator.Play("DodgeDown");
                targetPosition = bottomLeftPos.transform.position;
                isMoving = true;
            }
            if (Input.GetKeyDown(KeyCode.D) && isTopLeft == true)
            {
                FindObjectOfType<AudioManager>().Play("Dodge");
                playerAnimator.Play("DodgeRight");
                targetPosition = topRightPos.transform.position;
                isMoving = true;
            }
            if (Input.GetKeyDown(KeyCode.D) && isBottomLeft == true)
            {
                FindObjectOfType<AudioManager>().Play("Dodge");
                playerAnimator.Play("DodgeRight");
                targetPosition = bottomRightPos.transform.position;
                isMoving = true;
            }
            if (Input.GetKeyDown(KeyCode.A) && isTopRight == true)
            {
                FindObjectOfType<AudioManager>().Play("Dodge");
                playerAnimator.Play("DodgeLeft");
                targetPosition = topLeftPos.transform.position;
                isMoving = true;
            }
            if (Input.GetKeyDown(KeyCode.A) && isBottomRight == true)
            {
                FindObjectOfType<AudioManager>().Play("Dodge");
               playerAnimator.Play("DodgeLeft");
                targetPosition = bottomLeftPos.transform.position;
                isMoving = true;
            }

            // Move if active
            if (isMoving)
            {
                // Lerping from the current position by deltaTime*3 eases out: at 60 fps about 5%
                // of the remaining gap is covered per frame, and the snap below finishes once
                // within 0.01.
                transform.position = Vector2.Lerp(transform.position, targetPosition, Time.deltaTime * 3f);
                if (Vector3.Distance(transform.position, targetPosition) < 0.01f)
                {
                    transform.position = targetPosition;
                }
            }
        }

        if (GameManager.instance.miniGamePlayed == 0 && !GameManager.instance.isGameOver)
        {
            // Idle is replayed every frame here, and the ease toward idlePosition uses
            // deltaTime*2, about 3% of the gap per frame at 60 fps.
            playerAnimator.Play("Idle");
            transform.position = Vector2.Lerp(transform.position, idlePosition.transform.position, Time.deltaTime * 2f);
            if (Vector3.Distance(transform.position, idlePosition.transform.position) < 0.01f)
            {
                transform.position = idlePosition.transform.position;
            }
        }
    }
    private void Dodge(string direction)
    {
        switch (direction)
        {
            case "up":

                break;
            case "down":

                break;

            case "right":

                break;

            case "left":

                break;
        }


    }

}
