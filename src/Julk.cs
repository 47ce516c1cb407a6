/*
 * Runs the character toward a point set by SetTarget at a level-scaled speed, kills enemies it
 * touches with a random attack animation and sound, and can be sent off and deactivated.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Julk : MonoBehaviour
{
    public GameAudio gameAudio;

    private Vector3 destination;
    private Animator animator;
    
    private float totalSpeed;
    public float speed = 5f;

    public float speedPerLevel = 0.25f;

    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // Movement stops within 0.3 units of the destination, which also clears the running
        // animation.
        if (Vector3.Distance(transform.position, destination) > 0.3f)
        {
            animator.SetBool("isRunning", true);

            float step = totalSpeed * Time.deltaTime; 
            transform.position = Vector3.MoveTowards(transform.position, destination, step);
        }
        else
        {
            animator.SetBool("isRunning", false);
        }
    }

    public void SetLevel(int nivel)
    {
        // Level 4 with the defaults gives 5 + 0.25 * 4 = 6 units per second.
        totalSpeed = speed + speedPerLevel * nivel; 

    }

    public void SetTarget(Vector3 _destination)
    {
        destination = _destination;
        transform.LookAt(_destination);
    }

    public void GoOut()
    {
        if (gameObject.activeSelf)
        {
            // StartCoroutine cannot start on an inactive object.
            StartCoroutine(Desaparecer());
        }
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.tag=="Enemy")
        {
            GenericEnemy enemy = other.GetComponentInParent<GenericEnemy>();
            enemy.Die();
            AttackAnimation();

            gameAudio.PlayJulkAttack();
        }
    }

    private void AttackAnimation()
    {
        // Clearing both triggers stops a trigger left from an earlier hit from firing after this
        // one.
        animator.ResetTrigger("Attack");
        animator.ResetTrigger("Jump");

        // Integer Random.Range excludes its upper bound, so rand is 0 or 1.
        int rand = Random.Range(0,2);
        if (rand == 0)
        {
            animator.SetTrigger("Attack");
        }
        else
        {
            animator.SetTrigger("Jump");
        }
    }

    IEnumerator Desaparecer()
    {
        SetTarget(new Vector3(0f, 0f, -50f));
        // Deactivation follows three seconds later, whether or not the destination was reached.
        yield return new WaitForSeconds(3);
        gameObject.SetActive(false);

    }
}
