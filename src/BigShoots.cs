/*
 * Drives a PlayerShip that fires single large projectiles from startPosition on a fixed interval.
 * Start turns upgrade levels into projectile size, damage, ultimate size bonus and interval, and
 * takes the projectile and impact effect from the scene's UpgradeController. Update then calls
 * Shoot every frame, and Shoot fires only while the weapon is enabled. Power-ups grow the
 * projectile, the ultimate adds size and damage that its end removes again, and losses of allied
 * ships add damage.
 */
using UnityEngine;

public class BigShoots : PlayerShip
{
    public float shootVelocity = 5f;
    public int damage = 10;
    public int damagePerLevel = 2;
    public int damageAddedToUltimate = 10;

    public float shootSize = 3f, shootSizePerLevel = 1f;
    public float shootSizePerPowerUpLevel = 1f;
    public float shootSizeAddedToUltimate = 2f, shootSizeAddedPerUltimateLevel=0.25f;

    public float sUntilDestroyBullet = 6f;
    public float msBetweenShots = 2000;
    public float msBetweenShotsPerLevel = 200;

    public Transform startPosition;

    int totalDamage = 0;
    float currentShootSize=0;
    BaseProjectile projectilFX;
    GameObject projectilImpactFX;
    bool shoot = true;
    private GameAudio gameAudio;
    float nextBulletTime = 0;
    protected override void Start()
    {
        base.Start();
        gameAudio = FindObjectOfType<GameAudio>();
        currentShootSize = shootSize + shootSizePerLevel * mejora1Level;
        totalDamage = damage + damagePerLevel * generalAttackLevel ;
        // The ultimate size bonus is fixed here, for example 2 + 0.25 * 4 = 3 at ultimate level 4,
        // so ActivarUltimate and DesactivarUltimate add and remove the same amount.
        shootSizeAddedToUltimate += shootSizeAddedPerUltimateLevel * ultimateLevel;
        // Each mejora2Level cuts 200 ms from the interval; at level 3 the default 2000 ms becomes
        // 1400 ms.
        msBetweenShots -= msBetweenShotsPerLevel * mejora2Level ;
        UpgradeController upgradeController = FindObjectOfType<UpgradeController>();
        projectilFX = upgradeController.GetProjectileFalcot();
        projectilImpactFX=upgradeController.GetAllyFxShotImpact();
    }
    protected override void Update()
    {
        base.Update();
        Shoot();
    }
    public override void AumentarPotenciaPorFaltaDeNaves(int navesVivas)
    {
        base.AumentarPotenciaPorFaltaDeNaves(navesVivas);
        // Uses integer math and adds to totalDamage on every call. With damage 10 and 3 ships
        // alive, 10 + 50/3 = 26 is added each time. A navesVivas of 0 throws
        // DivideByZeroException.
        int danoaSumado = damage + damage * 5 / navesVivas;
        totalDamage += danoaSumado;
    }
    public override void AumentarPotenciaPorMuerte(int navesVivas)
    {
        base.AumentarPotenciaPorMuerte(navesVivas);
        AumentarPotenciaPorFaltaDeNaves(navesVivas);
    }
	 public override void AumentarPowerUpLevel()
	{
		base.AumentarPowerUpLevel ();
        currentShootSize += shootSizePerPowerUpLevel;

	}

    public override void ActivarUltimate()
    {
        base.ActivarUltimate();
        currentShootSize += shootSizeAddedToUltimate;
        totalDamage += damageAddedToUltimate;
        // Setting this to zero lets the next Update fire at once instead of waiting out the
        // current interval.
        nextBulletTime = 0;
    }
    public override void DesactivarUltimate()
    {
        base.DesactivarUltimate();
        currentShootSize -= shootSizeAddedToUltimate;
        totalDamage -= damageAddedToUltimate;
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

    public void Shoot()
    {
        if (shoot)
        {
            if (Time.timeSinceLevelLoad > nextBulletTime)
            {
                // Fires one unit below startPosition and restarts the interval. The sound plays
                // only when weaponAS is assigned.
                DispararProjectil(startPosition.position - new Vector3(0, 1, 0));
                if (weaponAS != null)
                    weaponAS.Play();
                nextBulletTime = Time.timeSinceLevelLoad + msBetweenShots / 1000;
            }
        }
    }

    private void DispararProjectil(Vector3 position)
    {
        //Instanciamos bala
        BaseProjectile shootScript = Instantiate(projectilFX, startPosition.position - new Vector3(0, 1, 0), startPosition.rotation);

        shootScript.gameAudio = gameAudio;
        //compartmaos escala
        shootScript.transform.localScale = Vector3.one * currentShootSize;
        shootScript.impactFX = projectilImpactFX;
        //Instanciamos la bala en la posicion
        shootScript.transform.position = position;
        //le decimos cuando tiene que destruirse
        shootScript.setTimeToDestroy(sUntilDestroyBullet);
        //le damos la velocidad
        shootScript.setVelocity(shootVelocity);
        //le damos el dano
        shootScript.setDamage(totalDamage);
        //Arrancamos la Bala
        shootScript.Empezar();
    }

}
