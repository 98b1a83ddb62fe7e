/*
 * While the knob game is running, this object turns toward target and moves to it at
 * KnobMiniGame's moveSpeed in units per second. Otherwise it snaps back to its start position.
 */
using UnityEngine;

public class MoveTowardsPlayer : MonoBehaviour
{
    public Transform target;  // Reference to the player's transform 

    private Vector3 startingPosition;

    private void Start()
    {
        startingPosition = transform.position;
    }

    void Update()
    {
        if (target != null && KnobMiniGame.instance.knobCanPlay)
        {
            Vector3 direction = (target.position - transform.position).normalized;
            float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.Euler(0, 0, angle - 148);
            // MoveTowards never overshoots, so the object stops exactly on the target.
            transform.position = Vector3.MoveTowards(transform.position, target.position, KnobMiniGame.instance.moveSpeed * Time.deltaTime);
        }
        
        if (!KnobMiniGame.instance.knobCanPlay)
        {
            transform.position = startingPosition;
        }
    }
}
