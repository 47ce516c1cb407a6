/*
 * Runs a boss as a state machine stepped by Mover every frame. After descending it patrols between
 * x -9 and 9, and at each edge NextAction picks either a charged sweeping laser or a trip off
 * screen to launch waves of space vigil units or asteroid lines. TransitionTo does each state's
 * entry work, such as timers, the laser and counters, before storing the new state, so states with
 * entry work are entered through it. enemyCount, nextTimeToSpawnEnemy and nextEstado are shared by
 * the wave states.
 */
using UnityEngine;

public class Destroyer : Boss
{
  public int spaceVigilUnitsPerWave = 20;
  public int ateroidsLinePerWave = 4;

  public float laserMoveSpeed = 2f;
  public float speed = 9f;
  public Laser laser;
  public GameObject chargeLaserFX;

  public float damage = 10f;
  public float damagePerLevel = 1f;

  public float msLaserIsActive = 3000f;
  public float msCharguinLaser = 1500f;
  public float msBetweenSpaceVigil = 1000f;
  public float msBetweenAsteroidLines = 4000f;
  public float msInIDLE = 8000f;

  int MOVING_DOWN = 0;
  int MOVING_LEFT = 1;
  int MOVING_RIGHT = 2;
  int MOVING_OUT = 3;
  int LASERING = 4;
  int CHARGUING_LASER = 5;
  int LAUNCHING_SPACE_VIGIL = 6;
  int LAUNCHING_ASTEROIDS = 7;
  int IDLE = 8;

  int estado = 0;//0-bajando 1-left 2-right 3-salir 4-laser 5-enCarga 6-lanzarVigil 7-lanzarAsteroides, 8-Idle

  /// <summary>
  /// This is the state to enter once MOVING_OUT passes z 45 or IDLE times out.
  /// </summary>
  int nextEstado = -1;
  int countAction = 1;
  bool isLaserLeft = false;
  Vector3 laserAiming;
  /// <summary>
  /// Shared deadline, first for the end of charging and then for the end of the laser.
  /// </summary>
  float nextTimeToDesactivateLaser = 0f;

  // SPACE VIGIL
  float nextTimeToSpawnEnemy = 0f;
  EnemyController enemyController;
  GameAudio gameAudio;

  UnlockController unlockController;

  float totalDamage;

  int enemyCount;

  // IDLE
  float nextTimeToStopIDLE = 0f;

  // Use this for initialization
  protected override void Start()
  {
    base.Start();
    unlockController = FindObjectOfType<UnlockController>();
    gameAudio = FindObjectOfType<GameAudio>();
    enemyController = FindObjectOfType<EnemyController>();
    laser.SetDamage(totalDamage);

    laser.Desactivar();
  }

  private void OnDisable()
  {
    gameAudio.StopEnemyRayAttack();
    gameAudio.StopEnemyRayCharge();
  }

  // Update is called once per frame
  void Update()
  {
    Mover();
  }

  public override void SetEnemyLevel(int level)
  {
    AumentarHp(level * 5);

    hitDamage = hitDamage + level;

    // Example: level 2 with defaults gives 10 + 1 * 2 = 12 laser damage, and the laser is updated
    // at once.
    totalDamage = damage + (damagePerLevel * level);

    laser.SetDamage(totalDamage);
  }

  public void Mover()
  {
    Vector3 direccion = Vector3.zero;
    float velocidad = 0f;

    switch (estado)
    {
      case 0: //moving down
        velocidad = speed;
        direccion = Vector3.forward;

        if (transform.position.z <= 20f)
        {
          estado = MOVING_RIGHT;
        }
        break;
      case 1: // moving left
        velocidad = speed;
        direccion = Vector3.right;

        if (transform.position.x < -9f)
        {
          NextAction();
        }

        break;
      case 2: // moving right
        velocidad = speed;
        direccion = Vector3.left;

        if (transform.position.x > 9f)
        {
          NextAction();
        }

        break;
      case 3: // moving out
        velocidad = speed;
        direccion = Vector3.back;

        if (transform.position.z > 45f)
        {
          TransitionTo(nextEstado);
        }
        break;
      case 5: // charguing laser
        if (Time.timeSinceLevelLoad > nextTimeToDesactivateLaser)
        {
          TransitionTo(LASERING);
        }
        break;
      case 4: // laser attack
        // The aim turns laserMoveSpeed degrees per second about y, upward for a left laser and
        // downward for a right one. With defaults, a left sweep goes from 140 to about 146 over 3
        // seconds.
        float direction = laserMoveSpeed * Time.deltaTime;
        if (!isLaserLeft)
        {
          direction = -direction;
        }

        laserAiming.y = laserAiming.y + direction;
        laser.transform.localRotation = Quaternion.Euler(laserAiming);

        if (Time.timeSinceLevelLoad > nextTimeToDesactivateLaser)
        {
          DesactivarLaser();
          // The boss then heads in the laser's direction until it reaches the matching edge, where
          // NextAction runs again.
          if (isLaserLeft)
          {
            TransitionTo(MOVING_LEFT);
          }
          else
          {
            TransitionTo(MOVING_RIGHT);
          }
        }
        break;
      case 6: // space vigil
        // If the timer is already past when the wave starts, the first unit spawns on that same
        // frame. The wave ends after spaceVigilUnitsPerWave spawns and sends the boss back down.
        if (Time.timeSinceLevelLoad > nextTimeToSpawnEnemy)
        {
          enemyCount = enemyCount + 1;
          enemyController.SpawnearRandomSpaceVigil();
          nextTimeToSpawnEnemy = Time.timeSinceLevelLoad + (msBetweenSpaceVigil / 1000f);

          if (enemyCount >= spaceVigilUnitsPerWave)
          {
            TransitionTo(MOVING_DOWN);
          }
        }

        break;
      case 7: // Aterioids
        if (Time.timeSinceLevelLoad > nextTimeToSpawnEnemy)
        {
          enemyCount = enemyCount + 1;
          enemyController.SpawnearLineaAsteroides();
          nextTimeToSpawnEnemy = Time.timeSinceLevelLoad + (msBetweenAsteroidLines / 1000f);

          // After the last asteroid line, the boss waits msInIDLE off screen before descending.
          if (enemyCount >= ateroidsLinePerWave)
          {
            nextEstado = MOVING_DOWN;
            TransitionTo(IDLE);
          }
        }

        break;
      case 8: // IDLE
        if (Time.timeSinceLevelLoad > nextTimeToStopIDLE)
        {
          TransitionTo(nextEstado);
        }
        break;
    }

    float rapidezDesplazamiento = velocidad * Time.deltaTime;
    transform.Translate(direccion * rapidezDesplazamiento);
  }

  public void TransitionTo(int nuevoEstado)
  {
    switch (nuevoEstado)
    {
      case 2:
        break;
      case 5:
        chargeLaserFX.SetActive(true);
        nextTimeToDesactivateLaser = Time.timeSinceLevelLoad + (msCharguinLaser / 1000f);
        break;
      case 4:
        isLaserLeft = !isLaserLeft;
        ActivarLaser();
        nextTimeToDesactivateLaser = Time.timeSinceLevelLoad + (msLaserIsActive / 1000f);
        break;
      case 6:
        enemyCount = 0;
        break;
      case 7:
        enemyCount = 0;
        // Without asteroids unlocked, the wave becomes a space vigil wave instead; the early
        // return keeps estado from being overwritten with 7.
        if (!unlockController.IsAsteroidsUnlocked())
        {
          TransitionTo(LAUNCHING_SPACE_VIGIL);
          return;
        };
        break;
      case 8:
        nextTimeToStopIDLE = Time.timeSinceLevelLoad + (msInIDLE / 1000f);
        break;
    }

    estado = nuevoEstado;

  }

  public void NextAction()
  {
    // countAction starts at 1 and grows with each call, and the test for 6 comes first. The
    // pattern is laser, laser, vigil, laser, laser, asteroids, repeating: 3 and 9 give vigil, and
    // 6 and 12 give asteroids.
    if ((countAction % 6) == 0 && countAction != 0)
    {
      nextEstado = LAUNCHING_ASTEROIDS;

      TransitionTo(MOVING_OUT);
    }
    else if ((countAction % 3) == 0 && countAction != 0)
    {
      nextEstado = LAUNCHING_SPACE_VIGIL;

      TransitionTo(MOVING_OUT);
    }
    else
    {
      TransitionTo(CHARGUING_LASER);
    }

    countAction = countAction + 1;
  }

  public void ActivarLaser()
  {
    laser.Activar();
    if (isLaserLeft)
    {
      laserAiming = new Vector3(0f, 140f, 0f);
    }
    else
    {
      laserAiming = new Vector3(0f, 220f, 0f);
    }

    laser.transform.localRotation = Quaternion.Euler(laserAiming);
  }

  public void DesactivarLaser()
  {
    // The charge effect stays on through the laser and is turned off only here.
    chargeLaserFX.SetActive(false);
    laser.Desactivar();
  }
}
