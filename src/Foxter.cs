/*
 * Drives a PlayerShip that launches fans of missiles, with each power-up level widening the fan by
 * one missile. Update calls Shoot every frame, and while the weapon is enabled it fires a volley
 * whenever the interval has passed. Start turns upgrade levels into missile speed, interval,
 * ultimate speed bonus and damage, and fetches the impact effect from the scene's
 * UpgradeController. During the ultimate, missiles fly faster and volleys come twice as often.
 * Losses of allied ships raise damage.
 */
using UnityEngine;

public class Foxter : PlayerShip
{
    public int damage;
    public int damagePerLevel;
    public float msBetweenShots = 3000;
    public float msBetweenShootsPerLevel = 200;

    public float sUntilDestroyBullet = 6f;
    public Transform startMissileTransform;
    public float shootVelocity = 5f;
    public float shootVelocityPerLevel = 0.5f;
    public float shootVelocityPerUltimate = 4f;
    public float shootVelocityPerUltimateLevel = 0.5f;
    int totalDamage;
    int baseDamage;

    UpgradeController upgradeController;
    GameObject projectilImpactFX;
    /// <summary>
    /// Must carry a MissileProjectile, because DispararProjectil casts the instance with as.
    /// SetMissilePrefab can swap it at run time.
    /// </summary>
    public BaseProjectile missilePrefab;
    bool shoot = true;
    private GameAudio gameAudio;
    private float nextBulletTime = 0;
    private float realMsBetweenShoots = 0;
    private float realShootVelocity = 0;
    private float realUltimateVelocity = 0;
    bool ultimateActive;

    //nivel de potencia actual de los misiles;
    private int levelPowerUp = 0;

    protected override void Start()
    {
        base.Start();
        upgradeController = FindObjectOfType<UpgradeController>();
        gameAudio = FindObjectOfType<GameAudio>();
        realShootVelocity = shootVelocity + shootVelocityPerLevel * mejora1Level;
        // Each mejora2Level cuts 200 ms; at level 2 the default 3000 ms becomes 2600 ms, or 1300
        // ms while the ultimate is active.
        realMsBetweenShoots = msBetweenShots - msBetweenShootsPerLevel * mejora2Level;
        // Speed added during the ultimate: 4 + 0.5 per ultimate level, on top of
        // realShootVelocity.
        realUltimateVelocity = shootVelocityPerUltimate + shootVelocityPerUltimateLevel * ultimateLevel;
        totalDamage = damage + damagePerLevel * generalAttackLevel;
        baseDamage = totalDamage;
        projectilImpactFX = upgradeController.GetAllyFxMissileImpact();
    }
    protected override void Update()
    {
        base.Update();
        Shoot();
    }
    public void SetMissilePrefab(BaseProjectile _missilePrefab)
    {
        missilePrefab = _missilePrefab;
    }
    public void Shoot()
    {
        if (shoot)
        {
            if (Time.timeSinceLevelLoad > nextBulletTime)
            {
                weaponAS.Play();
                //valores por defecto de nivel 0
                int angle = -60;
                // The step between missiles. It is 0 at level 0, so the single missile flies
                // straight.
                int masoMenos = levelPowerUp / 150;
                int desdeCero = levelPowerUp;
                //preventiva por si se añade mas potencias
                switch (levelPowerUp)
                {
                    case 0://1 misiles
                        angle = 0;
                        break;
                    case 1://2 misiles
                        angle = -30;
                        masoMenos = 60;
                        break;
                    case 2://3 misiles
                        angle = -30;
                        masoMenos = 30;
                        break;
                    case 3://4 misiles
                        angle = -60;
                        masoMenos = 30;
                        break;
                    case 4://5 misiles
                        angle = -60;
                        masoMenos = 30;
                        break;
                    case 5://6 misiles
                        angle = -60;
                        masoMenos = 30;
                        // Level 5 fires one straight missile here, offset by -2 on z, and one
                        // fewer from the loop. The loop then covers -60 to 60, making six missiles
                        // in all.
                        desdeCero--;
                        DispararProjectil(0, startMissileTransform.position - new Vector3(0, 1, 2));
                        break;
                }
                // Fires desdeCero + 1 missiles, starting at angle and stepping by masoMenos. Level
                // 1 gives -30 and 30, level 2 gives -30, 0 and 30, and level 4 gives -60 to 60 in
                // 30 degree steps.
                for (int i = 0; i <= desdeCero; i++)
                {
                    DispararProjectil(angle, startMissileTransform.position - new Vector3(0, 1, 0));
                    angle += masoMenos;
                    if (levelPowerUp == 3 && i == 1)
                    {
                        angle += masoMenos;
                    }
                }


                float divideTime = realMsBetweenShoots / 1000;
                if (ultimateActive)
                {
                    divideTime = divideTime / 2;
                }
                nextBulletTime = Time.timeSinceLevelLoad + divideTime;
            }
        }
    }

    private void DispararProjectil(float angle, Vector3 position)
    {
        float velocity = realShootVelocity;

        if (ultimateActive)
        {
            velocity = realShootVelocity + realUltimateVelocity;

        }

        //Instanciamos los misiles
        MissileProjectile shootScript = Instantiate(missilePrefab, position, startMissileTransform.rotation) as MissileProjectile;
        shootScript.impactFX = projectilImpactFX;
        shootScript.gameAudio = gameAudio;
        shootScript.setTimeToDestroy(sUntilDestroyBullet);
        // Overwrites the spawn rotation with a world yaw of angle degrees, so the fan is laid out
        // around the world forward axis rather than the launcher's facing.
        shootScript.transform.rotation = Quaternion.Euler(0, angle, 0);
        //le damos la velocidad
        shootScript.setVelocity(velocity);
        //le damos el dano
        shootScript.setDamage(totalDamage);
        shootScript.SetEnemyController(enemyController);
        //Arrancamos la Bala
        shootScript.Empezar();
    }

    public override void AumentarPotenciaPorFaltaDeNaves(int navesVivas)
    {
        base.AumentarPotenciaPorFaltaDeNaves(navesVivas);
        // Integer math recomputed from baseDamage, for example 10 + 50/3 = 26 when 3 ships are
        // alive. navesVivas must not be 0.
        int danoaSumado = damage + damage * 5 / navesVivas;
        totalDamage = baseDamage + danoaSumado;
    }
    public override void AumentarPotenciaPorMuerte(int navesVivas)
    {
        base.AumentarPotenciaPorMuerte(navesVivas);
        AumentarPotenciaPorFaltaDeNaves(navesVivas);
    }

    public override void AumentarPowerUpLevel()
    {
        base.AumentarPowerUpLevel();
        levelPowerUp++;

    }

    public override void ActivarUltimate()
    {
        base.ActivarUltimate();
        ultimateActive = true;
        // Zero makes the next Update fire a volley immediately.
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
