/*
 * Holds the player's health and redraws the hearts from it each frame. The first health images
 * show fullHeart and the rest emptyHeart, and only the first numOfHearts images are enabled. Other
 * scripts change health directly, and Update clamps it to numOfHearts.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthSystem : MonoBehaviour
{
    public static HealthSystem instance;
    public int health;
    public int numOfHearts;

    public Image[] hearts;

    public Animator sharedAnimator; // Shared animator for all hearts

    public Sprite fullHeart;
    public Sprite emptyHeart;

    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        PlayHeartAnimations();
    }

    void Update()
    {
        // Example: health 5 with numOfHearts 3 becomes 3.
        if (health > numOfHearts)
        {
            health = numOfHearts;
        }

        for(int i = 0; i < hearts.Length; i++)
        {
            if(i < health)
            {
                hearts[i].sprite = fullHeart;
            }
            else
            {
                hearts[i].sprite = emptyHeart;
            }

            if(i < numOfHearts)
            {
                hearts[i].enabled = true;
            }
            else
            {
                hearts[i].enabled = false;
            }
        }
    }

    void PlayHeartAnimations()
    {
        if (sharedAnimator == null)
        {
            Debug.LogError("Shared Animator is not assigned!");
            return;
        }

        // All hearts share one Animator, so each Play call replaces the last one, and the final
        // assigned index decides between UpHeart and DownHeart.
        for (int i = 0; i < hearts.Length; i++)
        {
            if (hearts[i] != null)
            {
                if (i % 2 == 0) // Even index
                {
                    sharedAnimator.Play("UpHeart");
                }
                else // Odd index
                {
                    sharedAnimator.Play("DownHeart");
                }
            }
            else
            {
                Debug.LogWarning($"Heart at index {i} is not assigned!");
            }
        }
    }
}
