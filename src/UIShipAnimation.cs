/*
 * Starts a UI ship at a random point of its current animation and fires one of three numbered
 * animator triggers at random intervals. The first check comes 0 to 15 seconds after start, and
 * later ones come 4 to 10 seconds apart.
 */
using UnityEngine;

public class UIShipAnimation : MonoBehaviour
{

    private Animator animator;
    private float nextTimeCheck;
    // Use this for initialization
    void Start()
    {
        animator = GetComponent<Animator>();
        SetOffset();

        nextTimeCheck = Time.timeSinceLevelLoad + Random.Range(0f, 15f);
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.timeSinceLevelLoad > nextTimeCheck)
        {
            CheckRandomAnimation();
        }
    }

    public void SetOffset()
    {
        AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(0);
        animator.Play(info.fullPathHash, -1, Random.Range(0f, 1f));
    }

    public void CheckRandomAnimation()
    {
        int randomCheck = Random.Range(0, 100);
        // Random.Range(0, 100) returns 0 to 99, so only 61 to 99 pass, a 39% chance per check.
        if (randomCheck > 60)
        {
            NuevaAnimacionRandom();
        }
        nextTimeCheck = Time.timeSinceLevelLoad + Random.Range(4f, 10f);
    }

    public void NuevaAnimacionRandom()
    {
        // The integer upper bound is exclusive, so the trigger name is 1, 2 or 3.
        int animationRandom = Random.Range(1, 4);
        animator.SetTrigger(animationRandom.ToString());

    }

}
