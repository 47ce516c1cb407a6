/*
 * Gunship special attack. Start adds the gunship model and fetches the audio and the projectile
 * effects from SAGraphicUpgrade. Inicializar fixes the damage per shot from the level.
 * IniciarAnimacion shows the ship, plays its timeline and moves the player's ships back to the
 * origin. Between ActivacionSA and TimeOut, input positions fire projectiles at most once per
 * msBetweenShots, and DesactivacionSA hides the ship.
 */
using UnityEngine;
using UnityEngine.Playables;

public class SAGunShipController : SATemplateController {

    public GameObject shipBase;
    public PlayableDirector playableDirector;

    public float msBetweenShots = 2000;

    private GameAudio gameAudio;

    private BaseProjectile projectilFX;
    private GameObject projectilImpactFX;

    public int damage = 10;
    public int damagePerLevel = 2;
    protected int totalDamage;
    protected int baseDamage;
    public float shootVelocity = 5;

    private bool isActive;
    private float nextBulletTime;
    


    void Start()
    {

        gameAudio = FindObjectOfType<GameAudio>();

        SAGraphicUpgrade graphicUpgrade = FindObjectOfType<SAGraphicUpgrade>();
        projectilFX = graphicUpgrade.GetGunshipProjectileFX();
        projectilImpactFX = graphicUpgrade.GetGunshipProjectileImpactFX();

        GameObject gunShipModel = graphicUpgrade.GetGunShip();

        Instantiate(gunShipModel, shipBase.transform);
    }

    public override void Inicializar(int nivel)
    {
        base.Inicializar(nivel);
        this.nivel = nivel;
        // With the defaults of 10 and 2, level 4 gives 18 damage per projectile.
        totalDamage = damage + damagePerLevel * nivel;
    }

    public override float GetDuration()
    {
        return (float)playableDirector.duration;
    }

    public override PlayableDirector IniciarAnimacion()
    {
        shipBase.SetActive(true);
        playableDirector.Play();
        specialAtkUpgrade.SetAttackText("gun ship");
        playerController.ActivarNavesFueraSA();
        playerController.MoverNavesAlOrigen();
        return playableDirector;
    }

    public override void ActivacionSA()
    {
        base.ActivacionSA();
        // Input is ignored until this flag is set. TimeOut clears it again.
        isActive = true;
        playerController.ActivarNavesFueraSA();
    }

    public override void TimeOut()
    {
        isActive = false;
    }

    public override void DesactivacionSA()
    {
        shipBase.SetActive(false);
    }

    public override void RecibirImput(Vector3 posicion)
    {
        base.RecibirImput(posicion);

        if (isActive)
        {
            if (Time.timeSinceLevelLoad > nextBulletTime)
            {
                Vector3 posicionDisparo = posicion;
                // The shot keeps the input's x and y but starts at a fixed z of -30.
                posicionDisparo.z = -30;
                DispararProjectil(posicionDisparo);
                // The default of 2000 ms allows one shot every two seconds.
                nextBulletTime = Time.timeSinceLevelLoad + msBetweenShots / 1000;
            }

  

        }

    }

    private void DispararProjectil(Vector3 position)
    {
        BaseProjectile projectileInstantiated = Instantiate(projectilFX, position, Quaternion.identity);
        // The impact effect is assigned on the spawned instance, so the projectile prefab itself
        // is not changed.
        projectileInstantiated.impactFX = projectilImpactFX;


        projectileInstantiated.transform.position = position;
        // The destroy time, speed and damage are all set before Empezar is called.
        projectileInstantiated.setTimeToDestroy(3);
        projectileInstantiated.setVelocity(shootVelocity);
        projectileInstantiated.setDamage(totalDamage);
        projectileInstantiated.Empezar();
        gameAudio.PlaySAGunShipAttack();

    }
}
