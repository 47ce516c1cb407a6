/*
 * Drives a boss that first moves along its local forward axis until world z is 18 or less, then
 * sweeps sideways between world x of -6 and 6 and fires a StalkerProjectile every msBetweenShots
 * milliseconds. Update calls Mover and then Disparar each frame. The movement flags form a small
 * state machine: isMovingOut overrides the others and also stops firing, and isMovingDown is never
 * set again once cleared. Shot damage comes from SetEnemyLevel, and the impact effect comes from
 * UpgradeController in Start.
 */
using UnityEngine;

public class BigBoss : Boss
{
    public float speed;

    [HideInInspector]
    public bool shoot;

    public Transform startPosition;
    public StalkerProjectile projectil;
  
    public float timeToDestroyShot = 4f;
    private GameAudio gameAudio;
    private float nextBulletTime;

    private UpgradeController upgradeController;
    private GameObject currentBulletImpactFX;
    
    public int damage = 10;
    public int damagePerLevel = 1;
    /// <summary>
    /// Stays 0 until SetEnemyLevel runs; each projectile is given whatever this holds at the moment
    /// it is spawned.
    /// </summary>
    private int totalDamage;

    public float msBetweenShots = 2000;
    public float shootVelocity = 5;

    private bool isMovingLeft = true;
    private bool isMovingOut = false;
    private bool isMovingDown = true;
    // Start is called before the first frame update
    protected override void Start()
    {
        base.Start();
        gameAudio = FindObjectOfType<GameAudio>();
        upgradeController = FindObjectOfType<UpgradeController>();
        // The impact effect is fetched only once here, so a later change of the selected level
        // does not reach this boss.
        currentBulletImpactFX = upgradeController.GetEnemyFxShotImpact();
  
        shoot = true;
    }

    // Update is called once per frame
    void Update()
    {
        Mover();
        Disparar();
    }

    public override void SetEnemyLevel(int level)
    {
        AumentarHp(level*5);
        hitDamage += level;
        // Example: damage 10, damagePerLevel 1 and level 3 give 13. Boss.Start assigns 99999 to
        // hitDamage, so the sum above depends on whether this runs before or after Start.
        totalDamage = damage + (damagePerLevel * level);
    }

    public void GoOut() 
    {
        isMovingOut = true;
    }

    public void Mover()
    {
        Vector3 direction;
        if(isMovingOut)
        {
            direction = Vector3.back;
        }
        else if (isMovingDown) 
        {
            direction = Vector3.forward;
            // The limits are checked in world coordinates, while Translate below moves along the
            // object's own axes because no Space argument is given.
            if (transform.position.z <= 18) 
            {
                isMovingDown = false;
            }
        }
        else if (isMovingLeft)
        {
            direction = Vector3.right;
            if (transform.position.x < -6) 
            {
                isMovingLeft = false;
                // The animator flag is set to match isMovingLeft at each turn.
                animator.SetBool("isLeft", false);
            }
        }
        else
        {
            direction = Vector3.left;
            if (transform.position.x > 6)
            {
                isMovingLeft = true;
                animator.SetBool("isLeft", true);
            }
        }
        // Scaling by deltaTime makes speed a distance per second rather than per frame.
        float amount = speed * Time.deltaTime;

        transform.Translate(direction * amount);
    }

    public void Disparar() 
    {
        if (!isMovingOut) 
        {
            if (shoot) 
            {
                if (Time.timeSinceLevelLoad > nextBulletTime) 
                {
                    Vector3 target = gameController.playerController.playerShield.transform.position;
                    StalkerProjectile nuevoProjectil = Instantiate(projectil, startPosition.position - new Vector3(0, 1f, 0), startPosition.rotation);
                    nuevoProjectil.impactFX = currentBulletImpactFX;
                    nuevoProjectil.setVelocity(shootVelocity);
                    nuevoProjectil.setDamage(totalDamage);   //En vez de enemyController, le pasamos el damage en la instanciación.
                    nuevoProjectil.setTimeToDestroy(timeToDestroyShot);
                    // msBetweenShots is in milliseconds, so 2000 schedules the next shot two
                    // seconds later on the level clock. nextBulletTime starts at 0, so the first
                    // shot fires on the first eligible frame.
                    nextBulletTime = Time.timeSinceLevelLoad + msBetweenShots / 1000;

                    gameAudio.PlayEnemeyShoot();
                }
            }
        }
    }
}
