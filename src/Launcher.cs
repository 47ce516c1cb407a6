/*
 * Enemy that descends to z = 18, then sweeps back and forth between x = 15 and x = -15 on a
 * sine-modulated path, flipping the animator's isLeft flag at each turn. While not frozen it
 * attacks at a fixed interval, choosing at random between spawning another enemy at spawnPosition
 * through enemyController and firing a projectile at the player's shield. The hidden prefab,
 * projectile and controller fields are not set here and must be assigned by the code that spawns
 * it.
 */
using UnityEngine;

public class Launcher : Enemy
{
    //0 baja abajo
    //1 circulo a derecha
    //2 circulo a izquierda
    //3 chargar laser
    //4 usar laser
    private int mode;
    private const int MOVING_DOWN = 0;
    private const int MOVING_CIRCLE_FOWARD = 1;
    private const int MOVING_CIRCLE_BACKWARD = 2;
    private const int CHARGUE_LASER = 3;
    private const int LASER_ACTIVE = 4;


    private float nextTimeToAttack;
    /// <summary>
    /// Interval in milliseconds; CheckAttack divides by 1000, so 4600 gives an attack every 4.6
    /// seconds.
    /// </summary>
    public float msBetweenAttacks = 4600f;
    public float speed = 5.0f;
    public float circleSpeed  = 0.25f;
    public float multiplicacionX;
    public float multiplicacionZ;
    /// <summary>
    /// Drives both the sweep's x step and the sine phase; it is reset to 0.5 at each turn, so every
    /// sweep starts from the same phase.
    /// </summary>
    private float timeCounter = 0.5f;
    public int shotDamage = 5;

    [HideInInspector]
    public GameObject spaceVigilPrefab;

    [HideInInspector]
    public StalkerProjectile projectile;

    public Transform spawnPosition;
    [HideInInspector]
    public EnemyController enemyController;

    private GameAudio gameAudio;

    protected override void Start()
    {
        base.Start();
        gameAudio = FindObjectOfType<GameAudio>();
    }

    // Update is called once per frame
    protected override void Update()
    {
        // Runs the inherited off-screen check first, so a Launcher past z = -25 is removed even
        // while frozen.
        base.Update();
        if(!this.congelado){
            Mover();
            CheckAttack();
        }
    }

    public override void SetEnemyLevel(int level)
    {
        base.SetEnemyLevel(level);
        // Stacks on the base scaling: level 4 gives AumentarHp 8 and then 12, raises hitDamage by
        // 4 and shotDamage by 2; the integer division rounds odd levels down.
        this.AumentarHp(level * 3);
        shotDamage += level / 2;
    }

    private void Mover()
    {
        Vector3 direc = Vector3.zero;
        float vel = 0;
        switch (mode)
        {
            case MOVING_DOWN:
                direc = Vector3.back;
                vel = speed * Time.deltaTime;
                if (transform.position.z <= 18)
                {
                    mode = MOVING_CIRCLE_FOWARD;
                }
                break;

            case MOVING_CIRCLE_FOWARD:
                vel = circleSpeed * Time.deltaTime;
                timeCounter += Time.deltaTime;
                // The x part of the move is timeCounter * circleSpeed * deltaTime, so the sweep
                // speeds up the longer it lasts, while z oscillates with the sine.
                direc.z = Mathf.Sin(timeCounter * multiplicacionX) * multiplicacionZ;
                direc.x = timeCounter;
                if (transform.position.x >= 15)
                {
                    mode = MOVING_CIRCLE_BACKWARD;
                    timeCounter = 0.5f;
                    this.animator.SetBool("isLeft", true);
                }
                break;

            case MOVING_CIRCLE_BACKWARD:
                // The negative velocity reverses the same formula, so x falls while timeCounter
                // still grows and the z wobble flips sign.
                vel = -circleSpeed * Time.deltaTime;
                timeCounter += Time.deltaTime;
                direc.z = Mathf.Sin(timeCounter * multiplicacionX) * multiplicacionZ;
                direc.x = timeCounter;
                if (transform.position.x <= -15)
                {

                    mode = MOVING_CIRCLE_FOWARD;
                    timeCounter = 0.5f;
                    this.animator.SetBool("isLeft", false);
                }
                break;
        }
        transform.Translate((direc * vel), Space.World);
    }

    private void CheckAttack()
    {
        if (Time.timeSinceLevelLoad >= nextTimeToAttack)
        {
            // The integer Random.Range excludes its upper bound, so 0 or 1 is drawn, an even split
            // between spawning and shooting.
            int randomAtacke = Random.Range(0, 2);
            switch (randomAtacke)
            {
                case 0:
                    InstantiateSpaceVigil();
                    break;
                case 1:
                    Shoot();
                    break;

                default:
                    break;
            }
            // nextTimeToAttack starts at 0, so the first attack happens on the first unfrozen
            // frame.
            nextTimeToAttack = Time.timeSinceLevelLoad + msBetweenAttacks / 1000;

        }
    }

    public void Shoot()
    {
        // The shield's position at the moment of firing is passed as a plain Vector3 target.
        Vector3 playerShield = this.gameController.playerController.playerShield.transform.position;
        StalkerProjectile projectileInstance = Instantiate(
            this.projectile,
            this.transform.position,
            Quaternion.identity
        );
        projectileInstance.setDamage(this.shotDamage);
        projectileInstance.SetTarget(playerShield);
        this.gameAudio.PlayEnemeyShoot();
    }

    private void InstantiateSpaceVigil()
    {
        enemyController.InstantiateEnemy(
            spaceVigilPrefab,
            spawnPosition.position,
            spawnPosition.rotation
        );
    }
}
