/*
 * Runs a boss that descends to z 24 and patrols between x -11 and 11 for msToHitBoss. It then
 * leaves past z 45 and waits off screen while one of two pre-built laser hazards runs, alternating
 * between the rotating one and the moving one. When the wait ends, it snaps y to 0, descends
 * again, and a coroutine retires the lasers. Disparar runs each frame alongside Mover and fires on
 * its own timer in every state while shoot is true.
 */
using UnityEngine;
using System.Collections;

public class Reaper : Boss
{
  private const int MOVING_DOWN = 0;
  private const int MOVING_LEFT = 1;
  private const int MOVING_RIGHT = 2;
  private const int MOVING_OUT = 3;
  private const int ROTATING_LASER = 4;
  private const int IDLE = 5;
  private const int MOVING_IN = 6;

  public int damage = 10;
  public int damagePerLevel = 1;

  public float speed;
  public float timeToDestroyShot = 4f;
  public float msBetweenShots = 2000f;
  public float msForRotatingLasersBeingActivated = 15000f;
  public float msForMovingLasersBeingActivated = 15000f;
  public float shootVelocity = 5f;
  public bool shoot = true;

  private int totalDamage;

  public GameObject rotatingLaserPrefab;
  public GameObject movingLaserPrefab;

  private RotatingLaser rotatingLaserGO;
  private MovingLaser movingLaserGO;

  [HideInInspector]
  public StalkerProjectile projectil;

  private int estado; //0-abajo 1-left 2-right 3-salir 4-laser 5-idle 6-Entrar

  private GameAudio gameAudio;
  private float nextTimeToHitBoss;
  public float msToHitBoss = 6666f;

  private float nextTimeToCome;

  /// <summary>
  /// Even counts pick the rotating laser and odd counts the moving one.
  /// </summary>
  private int countLasersShow = 0;


  float nextBulletTime;
  UpgradeController upgradeController;
  GameObject currentBulletImpactFX;

  private int enemyBossLevel;


  // Use this for initialization
  protected override void Start()
  {
    base.Start();

    estado = MOVING_DOWN;

    gameAudio = FindObjectOfType<GameAudio>();

    upgradeController = FindObjectOfType<UpgradeController>();
    currentBulletImpactFX = upgradeController.GetEnemyFxShotImpact();

    // Both hazards are created once, parked inactive and reused on every cycle.
    var rotatingLaserGameObject = Instantiate(rotatingLaserPrefab, Vector3.forward * 50, rotatingLaserPrefab.transform.rotation);
    rotatingLaserGO = rotatingLaserGameObject.GetComponent<RotatingLaser>();
    rotatingLaserGO.gameObject.SetActive(false);
    rotatingLaserGO.gameAudio = gameAudio;

    var movingLaserGameObject = Instantiate(movingLaserPrefab, Vector3.forward * -10f, movingLaserPrefab.transform.rotation);
    movingLaserGO = movingLaserGameObject.GetComponent<MovingLaser>();
    movingLaserGO.gameObject.SetActive(false);
    movingLaserGO.gameAudio = gameAudio;

    // Computed once here from enemyBossLevel, so only a level set before Start reaches the lasers'
    // damage.
    totalDamage = damage + (damagePerLevel * enemyBossLevel);

    rotatingLaserGO.SetDamage(totalDamage);

    movingLaserGO.SetDamage(totalDamage);
  }

  // Update is called once per frame
  void Update()
  {
    Mover();
    Disparar();
  }

  public override void SetEnemyLevel(int level)
  {
    AumentarHp(level * 5);

    hitDamage = hitDamage + level;

    enemyBossLevel = level;
  }

  public void Mover()
  {
    Vector3 direccion = Vector3.zero;
    switch (estado)
    {
      case MOVING_DOWN: //moving down
        direccion = Vector3.forward;

        if (transform.position.z <= 24f)
        {
          estado = MOVING_LEFT;
          // msToHitBoss is in milliseconds, so 6666 keeps the boss patrolling about 6.7 seconds
          // from arrival.
          nextTimeToHitBoss = Time.timeSinceLevelLoad + (msToHitBoss / 1000f);
          animator.SetBool("isLeft", true);
        }

        animator.SetBool("isLeft", true);
        break;
      case MOVING_LEFT: // moving left
        direccion = Vector3.right;

        if (transform.position.x < -11f)
        {
          animator.SetBool("isLeft", false);
          estado = MOVING_RIGHT;
        }

        break;
      case MOVING_RIGHT: // moving right
        direccion = Vector3.left;

        if (transform.position.x > 11f)
        {
          estado = MOVING_LEFT;
          animator.SetBool("isLeft", true);
        }

        break;
      case MOVING_OUT: // moving out
        direccion = Vector3.back;

        if (transform.position.z > 45f)
        {
          estado = IDLE;

          if (countLasersShow % 2 == 0)
          {
            rotatingLaserGO.gameObject.SetActive(true);
            rotatingLaserGO.FindNextDestination();
            // The chosen hazard runs for its activation time, 15 seconds with defaults, before the
            // boss returns.
            nextTimeToCome = Time.timeSinceLevelLoad + (msForRotatingLasersBeingActivated / 1000f);
          }
          else
          {
            movingLaserGO.gameObject.SetActive(true);
            movingLaserGO.FindNextDestination();
            nextTimeToCome = Time.timeSinceLevelLoad + (msForMovingLasersBeingActivated / 1000f);
          }

          countLasersShow = countLasersShow + 1;
        }
        break;
      case IDLE:
        if (Time.timeSinceLevelLoad > nextTimeToCome)
        {
          transform.position = new Vector3(transform.position.x, 0f, transform.position.z);

          estado = MOVING_DOWN;

          StartCoroutine(RetirarLasers());
        }
        break;
    }

    float rapidezDesplazamiento = speed * Time.deltaTime;
    transform.Translate(direccion * rapidezDesplazamiento);

    // This is checked after moving: once the patrol time is up, the next sideways frame sends the
    // boss out, while descending and off-screen states are left alone.
    if (Time.timeSinceLevelLoad >= nextTimeToHitBoss)
    {
      if (estado == MOVING_LEFT || estado == MOVING_RIGHT)
      {
        estado = MOVING_OUT;
      }
    }
  }

  public void Disparar()
  {
    if (shoot == false) return;

    if (Time.timeSinceLevelLoad > nextBulletTime)
    {
      Vector3 shieldPosition = gameController.playerController.playerShield.transform.position;

      StalkerProjectile shot = Instantiate(projectil, transform.position, transform.rotation);
      shot.impactFX = currentBulletImpactFX;
      shot.setVelocity(shootVelocity);
      shot.setDamage(damage);
      shot.setTimeToDestroy(timeToDestroyShot);

      // With 2000 ms, one shot leaves at most every 2 seconds, from the boss's own position and
      // rotation.
      nextBulletTime = Time.timeSinceLevelLoad + (msBetweenShots / 1000f);

      gameAudio.PlayEnemeyShoot();
    }
  }

  IEnumerator RetirarLasers()
  {

    rotatingLaserGO.Dissapear();
    movingLaserGO.Dissapear();

    // Waits 3 seconds after asking both hazards to disappear, then stops their audio and
    // deactivates them so they can be shown again on a later cycle.
    yield return new WaitForSeconds(3);

    rotatingLaserGO.StopAudio();
    movingLaserGO.StopAudio();

    rotatingLaserGO.gameObject.SetActive(false);
    movingLaserGO.gameObject.SetActive(false);
  }
}
