/*
 * A player ship that fires multi-hit projectiles on a timer. Start derives shot size, interval,
 * ultimate bonus size and damage from the inherited upgrade levels. Update then fires a new
 * instance whenever the interval has passed, and the ultimate halves the interval and adds to the
 * size. Losing allied ships raises damage from the stored base, and disabling the weapon stops
 * firing.
 */
using UnityEngine;

public class MoonSide : PlayerShip
{
    public int damage;
    public float damagePerLevel;
    public Transform startProjectileTransform;
    public float msBetweenShots = 3000;
    public float msBetweenShootsPerLevel = 200;

    public int timesUntilDestroyShot = 4;
    public float sUntilDestroyBullet = 6;

    public float shootVelocity = 5;
    public float shootSize = 5;
    public float shootSizePerLevel = .5f;
    public float shootSizePerPowerUpLevel = .5f;

    public float shootSizePerUltimate = 4;
    public float shootSizePerUltimateLevel = .5f;

    private MoonShoot projectilePrefab;
    private UpgradeController upgradeController;
    private GameObject projectilImpactFX;
    private int totalDamage;

    /// <summary>
    /// Damage after upgrades, kept so that the bonus for lost ships is recomputed from it instead
    /// of stacking.
    /// </summary>
    private int baseDamage;

    private bool shoot = true;

    private float nextBulletTime;
    private float realMsBetweenShoots;
    private float realShootSize;
    private float realUltimateSize;
    private bool ultimateActive;

    protected override void Start()
    {
        base.Start();
        upgradeController = FindObjectOfType<UpgradeController>();
        projectilePrefab = upgradeController.GetProjectileMoonSide();
        projectilImpactFX = upgradeController.GetAllyFxShotImpact();

        realShootSize = shootSize + shootSizePerLevel * mejora1Level;
        // E.g. mejora2Level 3 gives 3000 - 200 * 3 = 2400 ms between shots, or 1200 ms with the
        // ultimate active.
        realMsBetweenShoots = msBetweenShots - msBetweenShootsPerLevel * mejora2Level;
        realUltimateSize = shootSizePerUltimate + shootSizePerUltimateLevel * ultimateLevel;
        // E.g. damage 10, damagePerLevel 1.5 and generalAttackLevel 3 give 10 + CeilToInt(4.5) =
        // 15.
        totalDamage = damage + Mathf.CeilToInt(damagePerLevel * generalAttackLevel);

        baseDamage = totalDamage;
    }

    // Update is called once per frame
    protected override void Update()
    {
        base.Update();
        Shoot();
    }

    public void Shoot()
    {
        if (shoot)
        {
            if (Time.timeSinceLevelLoad > nextBulletTime)
            {
                weaponAS.Play();
                DispararProjectil(startProjectileTransform.position - new Vector3(0, 1f, 0));
                float nextTime = realMsBetweenShoots / 1000f;
                if (ultimateActive)
                {
                    nextTime /= 2;
                }

                nextBulletTime = Time.timeSinceLevelLoad + nextTime;
            }
        }
    }

    private void DispararProjectil(Vector3 position)
    {
        float shootSize = realShootSize;
        if (ultimateActive)
        {
            shootSize = realShootSize + realUltimateSize;
        }
        // Each shot is a new instance, not a pooled one, and gets its hit count, lifetime, size,
        // speed and damage before Empezar starts it.
        MoonShoot projectile = Instantiate(projectilePrefab, startProjectileTransform.position, projectilePrefab.transform.rotation);
        projectile.impactFX = projectilImpactFX;
        projectile.SetHitTimes(timesUntilDestroyShot);
        projectile.setTimeToDestroy(sUntilDestroyBullet);
        projectile.transform.localScale = Vector3.one * shootSize;
        projectile.setVelocity(shootVelocity);
        projectile.setDamage(totalDamage);
        projectile.Empezar();
    }

    public override void AumentarPotenciaPorFaltaDeNaves(int navesVivas)
    {
        base.AumentarPotenciaPorFaltaDeNaves(navesVivas);
        // Uses integer math, e.g. damage 10 with 2 ships alive gives 10 + 50 / 2 = 35 added to the
        // base.
        int extra = damage + damage * 5 / navesVivas;
        totalDamage = baseDamage + extra;
    }

    public override void AumentarPotenciaPorMuerte(int navesVivas)
    {
        base.AumentarPotenciaPorMuerte(navesVivas);
        AumentarPotenciaPorFaltaDeNaves(navesVivas);
    }

    public override void AumentarPowerUpLevel()
    {
        base.AumentarPowerUpLevel();
        // Power-up growth accumulates on realShootSize, so it also carries into ultimate shots.
        realShootSize += shootSizePerPowerUpLevel;
    }

    public override void ActivarUltimate()
    {
        base.ActivarUltimate();
        ultimateActive = true;
        // Zeroing the timer makes the next Update fire an enlarged shot at once.
        nextBulletTime = 0;
    }

    public override void DesactivarUltimate()
    {
        base.DesactivarUltimate();
        ultimateActive = false;
    }

    public override void DesactivarArma()
    {
        base.DesactivarArma();
        shoot = false;
    }

    public override void ActivarArma()
    {
        base.ActivarArma();
        shoot = true;
    }
}
