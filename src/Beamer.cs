/*
 * Drives a PlayerShip whose weapon is a child Laser. While the weapon is enabled, the laser
 * alternates between firing for msDurationLaser and resting for msRechargueTime. Start turns
 * upgrade levels into duration and damage. Power-ups widen the beam and add damage, and fewer
 * surviving ships raise damage. The ultimate fires the beam at once with extra width until it
 * ends.
 */
using UnityEngine;

public class Beamer : PlayerShip {

    public LayerMask mask;
    public float damage = 10f;
    public float damagePerPowerUp = 2;
    public float laserWidth = 1f;
    public float damagePerLevel=2f;
    public float laserWidthPerLevel = 0.2f;
    public float msDurationPerLevel=200f;

    public float msDurationLaser = 3000f;
    public float msRechargueTime = 1000f;
    /// <summary>
    /// Time since level load at which Update next flips the laser. It marks the end of firing while
    /// isLaserActivo is true, and the end of recharge otherwise.
    /// </summary>
    private float nextTimeActivateLaser;
    bool isLaserActivo = false;

    float widthLaserUltimateAnadido = 0;

    Laser laser;
    private GameAudio gameAudio;

    protected float totalDamage;
    protected float baseDamage;

    bool weaponIsActive;

    protected override void Awake()
    {
        base.Awake();
        gameAudio = FindObjectOfType<GameAudio>();

        laser = GetComponentInChildren<Laser>();
    }

    protected override void Start()
    {
        base.Start();
        // Adds 200 ms per mejora1Level to the firing time; at level 2 the default 3000 ms becomes
        // 3400 ms.
        msDurationLaser +=  msDurationPerLevel*mejora1Level ;
        totalDamage = damage + damagePerLevel * mejora2Level;
        baseDamage = totalDamage;
        laser.SetData(laserWidth, totalDamage);
        // The first timed step comes one firing duration after Start, and only once ActivarArma
        // has set weaponIsActive.
        nextTimeActivateLaser = Time.timeSinceLevelLoad + msDurationLaser / 1000;

    }

    protected override void Update()
    {
        base.Update();
        if (weaponIsActive)
        {
            if (isLaserActivo)
            {
                if (Time.timeSinceLevelLoad > nextTimeActivateLaser)
                {

                    DesactivarLaser();

                }
            }
            else
            {
                if (Time.timeSinceLevelLoad > nextTimeActivateLaser)
                {
                    ActivarLaser();
                }
            }
        }
    }


    private void OnDisable()
    {
        // Stops the looping beam sound if the ship is disabled while firing.
        gameAudio.StopBeamerRay();
    }

    public void ActivarLaser()
    {
        isLaserActivo = true;
        laser.Activar();
        nextTimeActivateLaser = Time.timeSinceLevelLoad + msDurationLaser / 1000;
        gameAudio.PlayBeamerRay();
    }

    public void DesactivarLaser()
    {
        isLaserActivo = false;
        laser.Desactivar();
        nextTimeActivateLaser = Time.timeSinceLevelLoad + msRechargueTime / 1000;
        gameAudio.StopBeamerRay();


    }

    public override void AumentarPowerUpLevel()
    {
        base.AumentarPowerUpLevel();
        laserWidth += laserWidthPerLevel;
        totalDamage += damagePerPowerUp;
        laser.SetDamage(totalDamage);
        PonerWidthLaser(laserWidth);
    }

    public override void AumentarPotenciaPorFaltaDeNaves(int navesVivas)
    {
        base.AumentarPotenciaPorFaltaDeNaves(navesVivas);
        // Replaces the damage rather than adding to it. With damage 10 and 2 ships alive, 10 +
        // 10*5/2 = 35, so totalDamage becomes baseDamage + 35, and power-up damage added earlier
        // is not kept.
        float danoaSumado = damage + damage * 5f / navesVivas;
        totalDamage = baseDamage + danoaSumado;
        laser.SetDamage(totalDamage);
    }
    public override void AumentarPotenciaPorMuerte(int navesVivas)
    {
        base.AumentarPotenciaPorMuerte(navesVivas);
        AumentarPotenciaPorFaltaDeNaves(navesVivas);
    }

    public override void MatarNave()
    {
        base.MatarNave();
        laser.DestruirLaser();
    }

    public override void ActivarUltimate()
    {
        base.ActivarUltimate();
        // ActivarLaser restarts the firing timer, so the ultimate beam starts a full
        // msDurationLaser phase.
        ActivarLaser();
        // The extra width is (0.3 + 0.1 per ultimate level) times laserWidth. With width 1 and
        // ultimateLevel 2 it is 0.5, giving a 1.5 wide beam; DesactivarUltimate returns to
        // laserWidth.
        widthLaserUltimateAnadido = (laserWidth * (1.3f + ultimateLevel*0.1f) )-laserWidth;
        PonerWidthLaser(laserWidth+ widthLaserUltimateAnadido);
    }
    public override void DesactivarUltimate()
    {
        base.DesactivarUltimate();
    
        DesactivarLaser();
        PonerWidthLaser(laserWidth);
    }

    void PonerWidthLaser(float width)
    {
        laser.SetWidth(width);
    }

    public override void DesactivarArma()
    {
        base.DesactivarArma();
        
        laser.Desactivar();
        weaponIsActive = false;
        gameAudio.StopBeamerRay();
    }
    public override void ActivarArma()
    {
        base.ActivarArma();
        // Shows the laser and enables the Update cycle but leaves isLaserActivo unchanged, so the
        // next timed step follows its current value.
        laser.Activar();
        weaponIsActive = true;
    }

}
