/*
 * Runs the dodge mini-game as a coroutine. GameManager calls StartNextStage, and HandleStage shows
 * every arm's shadow, picks attackCount random arms and awaits AttackWithArm for each in turn. It
 * then hides the shadows and hands control back to GameManager. Each arm charges, lerps
 * attackDistance along its side's direction and returns. After each stage the charge time shrinks
 * and the attack count cycles from 1 up to maxAttacksPerStage. The four arm arrays are merged once
 * in Start, and each arm's first child must carry its Animator.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class DodgeMiniGame : MonoBehaviour
{
    public static DodgeMiniGame instance;

    [Header("Arm References")]
    public Transform[] rightArms;  // Arms facing left (Axis X)
    public Transform[] leftArms;    // Arms facing right (Axis X)
    public Transform[] topArms;     // Arms facing down (Axis -Y)
    public Transform[] bottomArms;  // Arms facing up (Axis Y)
    public float delayBetweenAttacks = 0.5f;
    public int maxAttacksPerStage = 3;
    public float attackDistance = 1f;

    [Header("Attack Settings")]
    public float attackDuration;
    public float returnDuration;
    public float chargeDuration;
    private int currentStage;
    /// <summary>
    /// Filled once in Start from the four side arrays, so an arm listed in two arrays appears
    /// twice.
    /// </summary>
    private List<Transform> allArms = new List<Transform>();
    private bool isStageInProgress = false;
    /// <summary>
    /// Number of arms used in the next stage; HandleStage raises it after each stage and wraps it
    /// back to 1.
    /// </summary>
    private int attackCount = 1;


    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        allArms.AddRange(rightArms);
        allArms.AddRange(leftArms);
        allArms.AddRange(topArms);
        allArms.AddRange(bottomArms);
    }

    public void StartNextStage()
    {
        // currentStage only feeds the log messages. Once it reaches the arm count it is reset to 1
        // and then bumped to 2, so with 8 arms stage 8 is followed by stage 2.
        if (currentStage >= allArms.Count)
        {
            currentStage = 1;
        }

        currentStage++;

        Debug.Log($"Starting Stage {currentStage} with {attackCount} attacks.");
        StartCoroutine(HandleStage());
    }

    IEnumerator HandleStage()
    {
        isStageInProgress = true;

        // Shows the warning shadow on every arm, not just the ones that will attack, one second
        // before attacks begin.
        foreach (var arm in allArms)
        {
            Animator shadowAnimator = arm.GetChild(0).GetComponent<Animator>();

            if (shadowAnimator != null)
            {
               shadowAnimator.Play("Show");
            }
        }

        yield return new WaitForSeconds(1f);

        // A copy is shuffled so allArms keeps its order, and taking the first attackCount entries
        // picks that many random slots without repeats.
        List<Transform> shuffledArms = new List<Transform>(allArms);
        ShuffleList(shuffledArms);

        for (int i = 0; i < attackCount; i++)
        {
            if (i >= shuffledArms.Count) break;

            Transform arm = shuffledArms[i];
            Vector2 attackDirection = GetAttackDirection(arm); // Get predefined direction

            if (arm != null)
            {
                // Each attack is awaited, so arms strike one after another and a stage lasts
                // longer as attackCount grows.
                yield return StartCoroutine(AttackWithArm(arm, attackDirection));
            }
        }

        yield return new WaitForSeconds(attackDuration + 0.1f);

        foreach (var arm in allArms)
        {
            Animator shadowAnimator = arm.GetChild(0).GetComponent<Animator>();

            if (shadowAnimator != null)
            {
                shadowAnimator.Play("Hide");
            }
        }

        yield return new WaitForSeconds(.4f);

        Debug.Log($"Stage {currentStage} ended. {attackCount} arms attacked.");

        // Hands control back: miniGamePlayed 0 sends the player to idle, and the pause runs on
        // GameManager, which picks the next mini-game after its wait.
        GameManager.instance.miniGamePlayed = 0;
        GameManager.instance.dodgeMiniGame.SetActive(false);
        GameManager.instance.StartCoroutine(GameManager.instance.PauseBetweenMiniGames());

        // Charge time drops by 0.15 s per stage while it is above 0.44 s, so from 1.0 it goes
        // 0.85, 0.70, 0.55, 0.40 and then stays.
        if(chargeDuration > 0.44f)
        {
            chargeDuration -= 0.15f;
        }

        isStageInProgress = false;

        // With maxAttacksPerStage 3 the counts run 1, 2, 3, 1, 2, and so on.
        if (attackCount >= maxAttacksPerStage)
        {
            attackCount = 1;
        }
        else
        {
            attackCount++; // Attack more each round
        }

        yield return new WaitForSeconds(1f);

        // GameManager.Update also starts a stage itself when it sees miniGame 1 and then clears it
        // to 0, so this branch fires only if the value is still 1 here.
        if (GameManager.instance.miniGame == 1)
        {
            StartNextStage();
        }
    }
    IEnumerator AttackWithArm(Transform arm, Vector2 direction)
    {
        // The start position is captured so the arm returns exactly where it began.
        Vector3 originalPosition = arm.position;
        Animator armAnimator = arm.GetChild(0).GetComponent<Animator>();
        // Example: direction left with attackDistance 1 puts the strike point one unit left of the
        // start.
        Vector3 attackPosition = originalPosition + new Vector3(direction.x, direction.y, 0) * attackDistance;
        
        float elapsed = 0f;


        armAnimator.Play("Charge");
        yield return new WaitForSeconds(chargeDuration);
        armAnimator.Play("Attack");

        // The lerp factor runs from 0 to just under 1, and the assignment after the loop snaps to
        // the end; an attackDuration of 0 skips the loop.
        while (elapsed < attackDuration)
        {
            arm.position = Vector3.Lerp(originalPosition, attackPosition, elapsed / attackDuration);
            elapsed += Time.deltaTime;
            yield return null;
        }
        arm.position = attackPosition;

        yield return new WaitForSeconds(0.2f); // Pause at attack position

        //  Smooth return animation
        elapsed = 0f;
        while (elapsed < returnDuration)
        {
            arm.position = Vector3.Lerp(attackPosition, originalPosition, elapsed / returnDuration);
            elapsed += Time.deltaTime;
            yield return null;
        }
        arm.position = originalPosition;

        armAnimator.Play("Idle");
        yield return new WaitForSeconds(delayBetweenAttacks);
    }

    Vector2 GetAttackDirection(Transform arm)
    {
        // The direction depends on which array holds the arm, so rightArms strike toward -X. An
        // arm found in none of them gets zero and does not move.
        if (rightArms.Contains(arm)) return Vector2.left;
        if (leftArms.Contains(arm)) return Vector2.right;
        if (topArms.Contains(arm)) return Vector2.down;
        if (bottomArms.Contains(arm)) return Vector2.up;

        return Vector2.zero; // Just in case
    }


    void ShuffleList(List<Transform> list)
    {
        // Fisher–Yates shuffle: the int Random.Range excludes its max, so i + 1 lets an element
        // stay in place.
        for (int i = list.Count - 1; i > 0; i--)
        {
            int randomIndex = Random.Range(0, i + 1);
            Transform temp = list[i];
            list[i] = list[randomIndex];
            list[randomIndex] = temp;
        }
    }
}
