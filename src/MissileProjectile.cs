/*
 * A homing projectile that flies forward like any BaseProjectile until SetEnemyController starts
 * two coroutines, both after timeToStart seconds. One asks the EnemyController for the closest
 * enemy every msBetweenTargetUpdates milliseconds and stores its position as destination. The
 * other turns the missile toward destination every frame. Removal always destroys the object and
 * spawns the impact effect instead of using a pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MissileProjectile : BaseProjectile
{

    public Vector3 destination;
    public float timeToStart = 0.5f;
    public float turnSpeed = 5;
    public float msBetweenTargetUpdates = 300;
    GenericEnemy enemy;
    EnemyController enemyController;


    protected override void Start()
    {
        base.Start();

    }

    public void SetEnemyController(EnemyController enemyController)
    {
        this.enemyController = enemyController;

        enemy = enemyController.GetCloserEnemy(transform.position);

        StartCoroutine(UpdateMissileTargetPosition());
        StartCoroutine(UpdateLookAt());
    }

    void SetTarget(Vector3 position)
    {
        destination = position;
    }

    public override void Destruir()
    {
        Destroy(gameObject);
        Instantiate(impactFX, transform.position, impactFX.transform.rotation);

    }

    IEnumerator UpdateLookAt()
    {
        yield return new WaitForSeconds(timeToStart);
        bool exit = false;
        while (!exit)
        {
            Vector3 direction = destination - transform.position;
            // Each frame closes a fraction of the remaining turn; e.g. turnSpeed 5 at 60 fps
            // covers about 8% per frame.
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(direction), Time.deltaTime * turnSpeed);
            yield return null;
        }
    }


    IEnumerator UpdateMissileTargetPosition()
    {
        yield return new WaitForSeconds(timeToStart);
        bool exit = false;
        while (!exit)
        {
            enemy = enemyController.GetCloserEnemy(transform.position);
            // When no enemy is returned, the previous destination is kept, so the missile keeps
            // heading to the last known position.
            if (enemy != null)
            {
                SetTarget(enemy.transform.position);
            }
            // The milliseconds become seconds; e.g. 300 gives a retarget every 0.3 s.
            yield return new WaitForSeconds(msBetweenTargetUpdates / 1000);
        }

    }

}
