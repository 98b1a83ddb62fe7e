/*
 * Fires the isStageFinished trigger every frame while GameManager reports no mini-game running
 * (miniGamePlayed is 0).
 */
using UnityEngine;

public class ClockHandle : MonoBehaviour
{
    Animator animator;


    void Start()
    {
        animator = GetComponent<Animator>();
    }

    void Update()
    {
        if(GameManager.instance.miniGamePlayed == 0)
        {
            animator.SetTrigger("isStageFinished");
        }
    }
}
