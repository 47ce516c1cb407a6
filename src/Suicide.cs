/*
 * Enemy that flies along its facing at initialSpeed until it passes below z = 25, then locks a
 * direction toward the player's shield position at that moment and charges in a straight line at
 * fastSpeed. A frame counter occasionally triggers a Move animation, and besides the inherited z =
 * -25 check it removes itself 15 seconds after Start. The player controller must be set through
 * SetPlayerController before the turn.
 */
using UnityEngine;

public class Suicide : Enemy
{
    public float initialSpeed = 1.0f;
    public float fastSpeed = 5.0f;

    private int mode;
    private PlayerController playerController;
    private Vector3 target;
    private Vector3 dir;

    private float startTime;
    private int contador;

    protected override void Start()
    {
        base.Start();
        this.tipo = 0;
        startTime = Time.timeSinceLevelLoad;
        contador = Random.Range(0, 200);
    }

    protected override void Update()
    {
        base.Update();
        if(!this.congelado){

            if (mode == 0)
            {
                var step = initialSpeed * Time.deltaTime;
                // Translate defaults to local space, so this moves along the enemy's own facing;
                // the switch happens once this motion takes world z below 25.
                transform.Translate(Vector3.forward * step);
                if (transform.position.z < 25)
                {
                    mode++;
                    Transform playerShield = playerController.playerShield.transform;
                    if (playerShield != null)
                    {
                        target = playerShield.position;
                        dir = (target - transform.position);
                        dir.Normalize();
                        // Only rotates; dir is already fixed, so the charge path does not depend
                        // on this facing.
                        transform.LookAt(new Vector3(40, 40, 40));
                    }
                    else
                    {
                        dir = Vector3.zero;
                    }
                }
            }
            else if (mode == 1)
            {
                // The goal is one unit ahead along dir, so each frame moves fastSpeed * deltaTime
                // while that step stays under one unit; a zero dir leaves it in place.
                transform.position = Vector3.MoveTowards(transform.position, transform.position + dir, fastSpeed * Time.deltaTime);
            }

            // Counts frames, not time: it starts at a random 0 to 199, and once past 200 it resets
            // randomly and triggers Move with a 40 percent chance.
            contador++;
            if (contador > 200)
            {
                contador = Random.Range(0, 200);
                float rand = Random.Range(0.0f, 100.0f);
                if (rand > 60.0f)
                {
                    this.animator.SetTrigger("Move");
                }

            }
        }

    }

    public void SetPlayerController(PlayerController playerController)
    {
        this.playerController = playerController;
    }

    [ContextMenu("TestAnim")]
    public void TestAnim()
    {
        this.animator.SetTrigger("Suicide");
    }

    public override void CheckDissapear()
    {
        base.CheckDissapear();
        // A Suicide spawned at 10 seconds is removed just after 25 seconds, wherever it is.
        if (Time.timeSinceLevelLoad > startTime + 15)
        {
            this.Dissapear();
        }
    }
}
