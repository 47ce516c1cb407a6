/*
 * Moves an enemy down until z 25 and fires one projectile toward the player's shield after a
 * delay. It then waits half that delay, backs away for good and is removed past z 50. All movement
 * and timers pause while it is frozen, and mode steps from 0 to 3 without going back.
 */
using UnityEngine;

public class Disruptor : Enemy
{

  public float speed = 1f;
  public float shotVelocity = 1f;
  public float timeToDestroyShot = 4f;
  public float msUntilShoot = 2000f;

  public int framesUntilShot = 180;
  public int shotDamage = 5;
  public int shotDamagePêrLevel = 5;

  /// <summary>
  /// This is hidden from the inspector, so the prefab has to be assigned from code before Shoot
  /// runs; gameAudio likewise comes only from SetGameAudioController.
  /// </summary>
  [HideInInspector]
  public StalkerProjectile projectile;

  private GameAudio gameAudio;

  float nextTimeToShoot = 0f;

  int mode = 0;

  int totalDamage;

  protected override void Start()
  {
    base.Start();
  }

  // Update is called once per frame
  protected override void Update()
  {
    base.Update();

    if (!congelado)
    {
      if (mode == 0) // GOING_DOWN
      {
        float rapidezDesplazamiento = speed * Time.deltaTime;
        transform.Translate(Vector3.forward * rapidezDesplazamiento);

        if (transform.position.z < 25f)
        {
          mode = mode + 1;
          nextTimeToShoot = Time.timeSinceLevelLoad + (msUntilShoot / 1000f);

          animator.SetTrigger("Disruptor");
        }
      }
      else if (mode == 1) // SHOOT
      {
        if (Time.timeSinceLevelLoad >= nextTimeToShoot)
        {
          // With msUntilShoot at 2000, the shot waits 2 seconds after the stop, and the wait after
          // it lasts 1 second.
          nextTimeToShoot = Time.timeSinceLevelLoad + (msUntilShoot / 2.0f / 1000f);
          mode = mode + 1;
          Shoot();
        }
      }
      else if (mode == 2) // WAIT
      {
        if (Time.timeSinceLevelLoad >= nextTimeToShoot)
        {
          mode = mode + 1;
        }
      }
      else if (mode == 3) // GO BACK
      {
        float rapidezDesplazamiento = speed * Time.deltaTime;
        transform.Translate(Vector3.back * rapidezDesplazamiento);
      }
    }
  }

  public void SetGameAudioController(GameAudio gameAudio)
  {
    this.gameAudio = gameAudio;
  }

  public override void SetEnemyLevel(int level)
  {
    base.SetEnemyLevel(level);

    // Example: level 2 with defaults gives 5 + 5 * 2 = 15.
    totalDamage = shotDamage + (shotDamagePêrLevel * level);
  }

  public override void CheckDissapear()
  {
    base.CheckDissapear();

    if (transform.position.z >= 50f)
    {
      Dissapear();
    }
  }

  public void Shoot()
  {
    Vector3 shieldPosition = gameController.playerController.playerShield.transform.position;

    StalkerProjectile shot = Instantiate(projectile, transform.position, Quaternion.identity);
    shot.setDamage(totalDamage);
    shot.setVelocity(shotVelocity);
    // The shield position is read at firing time and passed to SetTarget.
    shot.SetTarget(shieldPosition);
    shot.setTimeToDestroy(timeToDestroyShot);
    gameAudio.PlayEnemeyShoot();
  }
}
