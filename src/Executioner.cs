/*
 * Drives a boss that descends to z 24, patrols between x -11 and 11, and fires a laser when it
 * passes a randomly chosen x. CheckLaser runs after Mover each frame and starts the charge only
 * while the boss patrols and the cooldown has passed. Mover then times the charge and the firing
 * through the shared nextLaserActivateTime. DesactivarLaser resumes patrolling in a random
 * direction with a new trigger point.
 */
using UnityEngine;

public class Executioner : Boss
{
  private const int MOVING_DOWN = 0;
  private const int MOVING_LEFT = 1;
  private const int MOVING_RIGHT = 2;
  private const int CHARGUE_LASER = 3;
  private const int LASER_ACTIVE = 4;

  public float speed;
  public GameObject chargueLaserFX;

  [HideInInspector]
  public bool shoot = false;
  public Transform startPosition;

  public int damage = 10;
  public int damagePerLevel = 1;

  public float msCharguinLaser = 2000f;
  public float msLaserActive = 2000f;
  public float msBetweenLasers = 3000f;

  private GameAudio gameAudio;

  float nextLaserActivateTime = 0f;
  float nextTimeLaserCanActivate = 0f;

  Laser laser;

  int totalDamage;

  // 0 esta bajando, 1 izq - 2 der - 3 laser - 4 laser activado
  int estado;

  float positionToActivateLaser;

  // Use this for initialization
  protected override void Awake()
  {
    base.Awake();
    // Fetched in Awake so that SetEnemyLevel can reach the laser even when it is called before
    // Start runs.
    laser = GetComponentInChildren<Laser>();    
  }

  protected override void Start()
  {
    base.Start();
    gameAudio = FindObjectOfType<GameAudio>();

    estado = MOVING_DOWN;
    shoot = true;

    SetRandomPositionForLaser();
  }

  // Update is called once per frame
  void Update()
  {
    Mover();
    CheckLaser();
  }

  public override void SetEnemyLevel(int level)
  {
    AumentarHp(level * 5);

    hitDamage = hitDamage + level;

    // Example: level 4 gives 10 + 1 * 4 = 14 laser damage.
    totalDamage = damage + (damagePerLevel * level);

    laser.SetDamage(totalDamage);
  }

  private void OnDisable()
  {
    gameAudio.StopEnemyRayAttack();
    gameAudio.StopEnemyRayCharge();
  }

  public void CheckLaser()
  {
    // This matches within 0.15 units of the trigger x. The point is redrawn only after a laser, so
    // a patrol that passes it during cooldown tries again each time it crosses.
    if (Mathf.Abs(transform.position.x - positionToActivateLaser) <= .15f)
    {
      if (estado == MOVING_LEFT || estado == MOVING_RIGHT)
      {
        if (Time.timeSinceLevelLoad >= nextTimeLaserCanActivate)
        {
          ActivarCargaLaser();
        }
      }
    }
  }

  public void SetRandomPositionForLaser()
  {
    // The float overload of Random.Range, giving any x from -11 to 11.
    positionToActivateLaser = UnityEngine.Random.Range(-11f, 11f);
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
      case CHARGUE_LASER: // charguing laser
        if (Time.timeSinceLevelLoad > nextLaserActivateTime)
        {
          chargueLaserFX.SetActive(false);
          ActivarLaser();
        }
        break;
      case LASER_ACTIVE: // laser attack
        if (Time.timeSinceLevelLoad > nextLaserActivateTime)
        {
          DesactivarLaser();
        }
        break;
    }

    // In both laser states direccion stays zero, so the boss holds still while charging and
    // firing.
    float rapidezDesplazamiento = speed * Time.deltaTime;
    transform.Translate(direccion * rapidezDesplazamiento);
  }

  private void ActivarLaser()
  {
    estado = LASER_ACTIVE;
    laser.Activar();
    nextLaserActivateTime = Time.timeSinceLevelLoad + (msLaserActive / 1000f);

    gameAudio.StopEnemyRayCharge();
    gameAudio.PlayEnemyRayAttack();
  }

  private void DesactivarLaser()
  {
    nextTimeLaserCanActivate = Time.timeSinceLevelLoad + (msBetweenLasers / 1000f);

    // Random.Range(1, 3) returns 1 or 2, so patrolling resumes left or right with equal chance.
    estado = Random.Range(1, 3);
    if (estado == MOVING_LEFT)
    {
      animator.SetBool("isLeft", true);
    } else
    {
      animator.SetBool("isLeft", false);
    }

    laser.Desactivar();

    SetRandomPositionForLaser();

    gameAudio.StopEnemyRayAttack();
  }

  private void ActivarCargaLaser()
  {
    animator.SetTrigger("Rayo");
    estado = CHARGUE_LASER;

    chargueLaserFX.SetActive(true);

    // With defaults, the charge lasts 2 seconds and the laser 2 more; the next charge may start 3
    // seconds after the laser stops.
    nextLaserActivateTime = Time.timeSinceLevelLoad + (msCharguinLaser / 1000f);

    gameAudio.PlayEnemyRayCharge();

    transform.position = new Vector3(transform.position.x, 0f, transform.position.z);
  }
}
