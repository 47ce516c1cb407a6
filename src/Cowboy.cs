/*
 * Drives a boss through a state machine stepped each frame: it descends, patrols side to side, and
 * alternates between two actions chosen in NextAction. One action fires paired volleys while
 * patrolling; the other leaves the screen for four teleport dashes before descending again. Mover
 * applies the state's direction and speed, then calls Disparar every frame, so firing depends only
 * on shoot and the shot timer. NextAction, PrepareToSpeedUp and BuscarPosicion share the dash and
 * volley counters and the last chosen position index.
 */
using UnityEngine;

public class Cowboy : Boss
{
  public int framesToHitBoss = 400;
  private int MOVING_DOWN = 0;
  private int MOVING_LEFT = 1;
  private int MOVING_RIGHT = 2;
  private int MOVING_OUT = 3;
  private int MOVING_SPEED_UP = 4;
  private int SHOTTING = 5;
  private int MOVING_IN = 6;

  public float timeToDestroyShot = 4f;
  public int damage = 10;
  public int damagePerLevel = 1;

  public float speed;
  public float slowSpeed;
  public float fastSpeed;
  public float msBetweenShots = 2000f;
  public float shootVelocity = 5f;
  [HideInInspector]
  public bool shoot = true;

  private bool isGoingUp = true;
  public Vector3[] positionsToSpeedUpTop;
  public Vector3[] positionsToSpeedUpBottom;
  public Transform startPosition;

  public StalkerProjectile projectil;

  public GameAudio gameAudio;

  /// <summary>
  /// Lets the descent call NextAction only once per arrival; PrepareToSpeedUp sets it again after
  /// the last dash.
  /// </summary>
  private bool goForNextAction = true;
  private int lastAction = -1;
  private int lastSpeedUpDirection = -2;
  private int estado; //0-abajo 1-left 2-right 3-salir 4-Apurarse 5-Disparar 6-Entrar

  float nextBulletTime;
  UpgradeController upgradeController;
  GameObject currentBulletImpactFX;

  int countSpeedUp = 0;
  int countShots = 0;
  int countLastSpeedUpDirection = 0;
  int totalDamage;

  // Use this for initialization
  protected override void Start()
  {
    base.Start();
    upgradeController = FindObjectOfType<UpgradeController>();
    gameAudio = FindObjectOfType<GameAudio>();
    currentBulletImpactFX = upgradeController.GetEnemyFxShotImpact();
  }

  // Update is called once per frame
  void Update()
  {
    Mover();
  }

  public override void SetEnemyLevel(int level)
  {
    // Example: level 3 passes 15 to AumentarHp, raises hitDamage by 3 and, with defaults, makes
    // shot damage 10 + 1 * 3 = 13.
    AumentarHp(level * 5);

    hitDamage = hitDamage + level;

    totalDamage = damage + (damagePerLevel * level);
  }

  public void Mover()
  {
    Vector3 direccion = Vector3.zero;
    float velocidad = 0f;

    // Translate below works in local space, so each direction is relative to the boss's rotation;
    // the world z and x thresholds are what end each state. State 5 and states without a case
    // leave velocity at 0, so the boss holds still.
    switch (estado)
    {
      case 0: //moving down
        velocidad = speed;
        direccion = Vector3.forward;

        // Reaching z 20 starts patrolling, and if the previous action has finished, the next one
        // is chosen here.
        if (transform.position.z <= 20f)
        {
          estado = MOVING_LEFT;
          animator.SetBool("isLeft", true);

          if (goForNextAction)
          {
            goForNextAction = false;
            NextAction();
          }
        }

        animator.SetBool("isLeft", true);
        break;
      case 1: // moving left
        velocidad = speed;
        direccion = Vector3.right;

        if (transform.position.x < -11f)
        {
          animator.SetBool("isLeft", false);
          estado = MOVING_RIGHT;
        }

        break;
      case 2: // moving right
        velocidad = speed;
        direccion = Vector3.left;

        if (transform.position.x > 11f)
        {
          estado = MOVING_LEFT;
          animator.SetBool("isLeft", true);
        }

        break;
      case 3: // moving out
        velocidad = speed;
        direccion = Vector3.back;

        if (transform.position.z > 45f)
        {
          PrepareToSpeedUp();
        }
        break;
      case 5:
        break;
      case 4: // moving speeding up
        direccion = Vector3.forward;
        velocidad = slowSpeed;

        // Each dash crawls at slowSpeed until it passes z -25 going up or z 33 going down, then
        // runs at fastSpeed until z 40 or -40, where the next dash is set up.
        if (isGoingUp)
        {
          if (transform.position.z >= -25f)
          {
            velocidad = fastSpeed;
          }

          if (transform.position.z >= 40f)
          {
            PrepareToSpeedUp();
          }
        }
        else
        {
          if (transform.position.z <= 33f)
          {
            velocidad = fastSpeed;
          }

          if (transform.position.z <= -40f)
          {
            PrepareToSpeedUp();
          }
        }

        break;
    }

    float rapidezDesplazamiento = velocidad * Time.deltaTime;

    transform.Translate(direccion * rapidezDesplazamiento);

    Disparar();
  }

  public void NextAction()
  {
    // Resets dash-lane memory, dash count and volley count so each action starts fresh.
    lastSpeedUpDirection = -2;
    countSpeedUp = 0;
    countLastSpeedUpDirection = 0;
    countShots = 0;
    shoot = false;
    bool hasNextAction = false;
    int nextAction = -1;
    // Random.Range(0, 2) yields 0 or 1, and a repeat of lastAction is rejected, so after the first
    // pick the two actions strictly alternate: 0 sends the boss out to dash and 1 turns on
    // shooting.
    while (!hasNextAction)
    {
      nextAction = Random.Range(0, 2);
      if (nextAction != lastAction)
      {
        lastAction = nextAction;
        hasNextAction = true;
      }
    }

    switch (nextAction)
    {
      case 0:
        estado = MOVING_OUT;
        break;
      case 1:
        shoot = true;
        break;
    }
  }

  public void PrepareToSpeedUp()
  {
    // Four dashes have run, the first started from MOVING_OUT and each later one from the end of
    // the previous. The boss now returns to descending and picks its next action on arrival.
    if (countSpeedUp >= 4)
    {
      goForNextAction = true;
      estado = MOVING_DOWN;
      transform.localRotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));
      return;
    }

    // Animator is off during dashes so it cannot override the rotation set here; nothing turns it
    // back on.
    animator.enabled = false;

    // Dashes alternate: a dash going down starts from a top position facing 180 degrees, and a
    // dash going up starts from a bottom position facing 0.
    isGoingUp = !isGoingUp;
    estado = MOVING_SPEED_UP;
    Vector3 newPosition;
    if (!isGoingUp)
    {
      newPosition = BuscarPosicion(positionsToSpeedUpTop);
      transform.localRotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));
    }
    else
    {
      newPosition = BuscarPosicion(positionsToSpeedUpBottom);
      transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
    }

    transform.position = newPosition;
    countSpeedUp = countSpeedUp + 1;
  }

  public Vector3 BuscarPosicion(Vector3[] posicion)
  {
    int posicionIndex = -1;
    bool posValida = false;
    // Repeats of the same index are counted across calls and across both position arrays, and the
    // third consecutive repeat is rerolled unless the array has one entry. Example: last index 2,
    // then picks 2, 2, 2 give counts 1, 2, 3, and the third is rejected; a different index resets
    // the count to 0.
    while (!posValida)
    {
      posValida = true;
      posicionIndex = Random.Range(0, posicion.Length);

      //Chequear la dirección random que se eligió con la última para
      //no dar TP duplicados.        
      if (posicionIndex == lastSpeedUpDirection)
      {
        countLastSpeedUpDirection = countLastSpeedUpDirection + 1;
      }
      else
      {
        countLastSpeedUpDirection = 0;
      }

      if (countLastSpeedUpDirection >= 3 && posicion.Length > 1)
      {
        posValida = false;
      }
    }

    //Last Teleport Direction        
    lastSpeedUpDirection = posicionIndex;

    return posicion[posicionIndex];
  }

  public void Disparar()
  {
    if (shoot == false) return;

    // msBetweenShots is in milliseconds, so 2000 fires a volley at most every 2 seconds. Each
    // volley spawns two projectiles turned to 160 and 200 degrees about y. The tenth volley ends
    // the shooting action through NextAction, which clears shoot.
    if (Time.timeSinceLevelLoad > nextBulletTime)
    {
      Vector3 shieldPosition = gameController.playerController.playerShield.transform.position;

      StalkerProjectile left = InstanciarProjectil();
      StalkerProjectile right = InstanciarProjectil();

      left.transform.localRotation = Quaternion.Euler(new Vector3(0, 160, 0));
      right.transform.localRotation = Quaternion.Euler(new Vector3(0, 200, 0));

      nextBulletTime = Time.timeSinceLevelLoad + (msBetweenShots / 1000f);
      countShots = countShots + 1;
      if (countShots >= 10)
      {
        NextAction();
      }

      gameAudio.PlayEnemeyShoot();
    }
  }

  public StalkerProjectile InstanciarProjectil()
  {
    StalkerProjectile shot = Instantiate(projectil, startPosition.position - new Vector3(0, 1, 0), startPosition.rotation);

    shot.impactFX = currentBulletImpactFX;
    shot.setVelocity(shootVelocity);
    shot.setDamage(totalDamage);
    shot.setTimeToDestroy(timeToDestroyShot);

    return shot;
  }
}
