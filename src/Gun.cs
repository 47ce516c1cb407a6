/*
 * Fires pooled projectiles in a spread whose shape depends on the power-up level, from one
 * straight shot at level 0 to six at level 5. Update calls Shoot every frame. A shot fires once
 * level time passes nextBulletTime, which is then pushed forward by the normal or the ultimate
 * interval. Each projectile comes from the ComplexObjectPool that Start sets up with the upgrade's
 * projectile, and it receives the audio, pool, impact effect, speed and damage before Empezar
 * launches it.
 */
using UnityEngine;

public class Gun : Weapon
{
    public Transform startPosition;
    public float shootVelocity = 5;
    /// <summary>
    /// Stays 0 until SetDamage or AnadirDano sets it, and is copied into each projectile when it is
    /// fired.
    /// </summary>
    private int damage;
    private float nextBulletTime;
    private float msBetweenShoots = 1000;
    private float msBetweenShotsUltimate = 1000;
    public BaseProjectile projectilGO;

    private BaseProjectile projectilFX;
    private GameObject projectilImpactFX;
    [HideInInspector]
    public bool shoot;
    [HideInInspector]
    public bool ultimate;

    private int levelPowerUp;
    private GameAudio gameAudio;

    /// <summary>
    /// Start prepares this pool with the selected projectile, so Shoot depends on Start having run.
    /// </summary>
    private ComplexObjectPool cop;

    // Use this for initialization
    private void Awake()
    {
        shoot = true;
        levelPowerUp = 0;
        gameAudio = FindObjectOfType<GameAudio>();
    }

    private void Start()
    {
        UpgradeController upgradeController = FindObjectOfType<UpgradeController>();
        projectilFX = upgradeController.GetProjectileFalcot();
        projectilImpactFX = upgradeController.GetAllyFxShotImpact();
        cop = FindObjectOfType<ComplexObjectPool>();
        cop.SetObjectPool(projectilFX.gameObject);
    }

    // Update is called once per frame
    private void Update()
    {
        Shoot();
    }

    public void Shoot()
    {
        if (shoot)
        {
            if (Time.timeSinceLevelLoad > nextBulletTime)
            {
                if (ultimate)
                {
                    // Intervals are in milliseconds, e.g. 1000 puts the next shot 1 second later.
                    nextBulletTime = Time.timeSinceLevelLoad + msBetweenShotsUltimate / 1000f;
                }
                else
                {
                    nextBulletTime = Time.timeSinceLevelLoad + msBetweenShoots / 1000f;
                }

                int startinAngle = -30;
                // Integer division makes this 0 for the levels 0 to 5 that AumentarLevelPowerUp
                // allows, and every case except level 0 replaces it.
                int angleSeparation = levelPowerUp / 75;
                int levelPowerForBullet = levelPowerUp;

                // The loop below fires levelPowerForBullet + 1 shots, each angleSeparation degrees
                // after the last, e.g. level 2 gives -15, 0 and 15 degrees.
                switch (levelPowerUp)
                {
                    case 0:
                        {
                            startinAngle = 0;
                        }
                        break;
                    case 1:
                        {
                            startinAngle = -15;
                            angleSeparation = 30;
                        }
                        break;
                    case 2:
                        {
                            startinAngle = -15;
                            angleSeparation = 15;
                        }
                        break;
                    case 3:
                        {
                            startinAngle = -30;
                            angleSeparation = 15;
                        }
                        break;
                    case 4:
                        {
                            startinAngle = -30;
                            angleSeparation = 15;
                        }
                        break;
                    case 5:
                        {
                            startinAngle = -30;
                            angleSeparation = 15;
                            levelPowerForBullet -= 1;
                            // Level 5 fires this extra centered shot 2 units further back in z and
                            // runs one fewer loop shot, so it ends with five spread shots from -30
                            // to 30 plus this one.
                            DispararProjectil(0, startPosition.position - new Vector3(0, 1f, 2));
                        }
                        break;
                }

                for (int i = 0; i <= levelPowerForBullet; i++)
                {
                    DispararProjectil(startinAngle, startPosition.position - new Vector3(0, 1f, 0));
                    startinAngle += angleSeparation;
                    // Level 3 skips the center: the angles go -30 and -15, then jump over 0 to 15
                    // and 30.
                    if (levelPowerUp == 3)
                    {
                        if (i == 1)
                        {
                            startinAngle += angleSeparation;
                        }
                    }
                }

                if (gameAudio != null)
                {
                    gameAudio.PlayFalcot();
                }
            }
        }
    }

    private void DispararProjectil(float angle, Vector3 position)
    {
        BaseProjectile projectil = cop.GetObject().GetComponent<BaseProjectile>();
        projectil.gameAudio = gameAudio;
        projectil.SetComplexobjectPool(cop);
        projectil.impactFX = projectilImpactFX;
        projectil.transform.position = position;
        projectil.transform.rotation = Quaternion.Euler(0, angle, 0);
        projectil.setVelocity(shootVelocity);
        projectil.setDamage(damage);
        projectil.Empezar();
    }

    public void AnadirDano(int damage)
    {
        this.damage += damage;
    }

    public void AumentarLevelPowerUp()
    {
        if (levelPowerUp < 5)
        {
            levelPowerUp++;
        }
    }

    public void SetShootSpeed(float shootVelocityExtra)
    {
        shootVelocity += shootVelocityExtra;
    }

    /// <summary>
    /// Resetting nextBulletTime lets the next Update fire at once instead of waiting out the
    /// current interval.
    /// </summary>
    public void ActivarUltimate()
    {
        ultimate = true;
        nextBulletTime = 0;
    }

    public void DesActivarUltimate()
    {
        ultimate = false;
    }

    public void SetDamage(int damage)
    {
        this.damage = damage;
    }

    public void SetAttackSpeed(float msBetweenShots)
    {
        this.msBetweenShoots = msBetweenShots;
    }

    public void SetAttackSpeedUltimate(float msBetweenShots)
    {
        this.msBetweenShotsUltimate = msBetweenShots;
    }
}
