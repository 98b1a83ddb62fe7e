/*
 * Starts this object's Animator on MoveDown or MoveUp according to the inspector flags, and if
 * both are set, MoveUp is played last.
 */
using UnityEngine;

public class BackGroundScroller : MonoBehaviour
{
    public bool moveUp;
    public bool moveDown;

    Animator cloudAnimator;

    void Start()
    {
        cloudAnimator = GetComponent<Animator>();

        if(moveDown)
        {
            cloudAnimator.Play("MoveDown");
        }
        if (moveUp)
        {
            cloudAnimator.Play("MoveUp");
        }
    }
 
}
