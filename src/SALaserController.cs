/*
 * Runs the laser special attack, with one laser line per player ship that follows its ship and
 * aims at the player's input. Start applies the material and hit effect from the graphic upgrade
 * and creates a hidden shield effect under playerShield. IniciarAnimacion plays the timeline and
 * shows the shield. ActivacionSA switches on a laser for each living ship and sets isActive, so
 * Update keeps the origins on the ships. TimeOut switches the lasers off and stops the audio, and
 * DesactivacionSA hides the shield.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;

public class SALaserController : SATemplateController {

    public PlayableDirector laserDirector;
    public GameAudio gameAudio;
    public GameObject playerShield;
    public SAGraphicUpgrade sAGraphicUpgrade;

    private bool isActive;
    private GameObject shieldFxActive;
    /// <summary>
    /// Living ship count taken at ActivacionSA; lineas[i] pairs with playerShips[i] for i below
    /// this count.
    /// </summary>
    private int navesVivas;

    public List<SALaser> lineas = new List<SALaser>();

    void Start () {
        Material laserMaterial = sAGraphicUpgrade.GetLaserMaterial();
        GameObject hitFx = sAGraphicUpgrade.GetLaserHitFX();
        SetLaserUpgrades(laserMaterial, hitFx);
        GameObject shieldFx = sAGraphicUpgrade.GetPlayerShieldFX();
        // Created once here and only toggled afterwards, rather than spawned for each attack.
        shieldFxActive = Instantiate(shieldFx, playerShield.transform);
        shieldFxActive.SetActive(false);
    }

    void Update () {
        if (isActive)
        {
            // Ships move while the attack runs, so every laser origin is moved to its ship each
            // frame.
            for (int i = 0; i < navesVivas; i++)
            {
                if (lineas[i] != null)
                {
                    lineas[i].SetOrigen(playerController.playerShips[i].transform.position);
                }
            }
        }
    }

    private void SetLaserUpgrades(Material mat, GameObject hitFx)
    {
        for (int i = 0; i < lineas.Count; i++)
        {
            if (lineas[i] != null)
            {
                lineas[i].SetMaterial(mat);
                lineas[i].CreateHitFX(hitFx);
            }
        }
    }

    public override void Inicializar(int nivel)
    {
        base.Inicializar(nivel);
        // The level is stored and then passed to every laser line.
        this.nivel = nivel;
        for (int i = 0; i < lineas.Count; i++)
        {
            if (lineas[i] != null)
            {
                lineas[i].SetNivel(nivel);
            }
        }
    }

    public override float GetDuration()
    {
        // The attack lasts as long as the laser timeline asset.
        return (float)laserDirector.duration;
    }

    public override PlayableDirector IniciarAnimacion()
    {
        laserDirector.Play();
        specialAtkUpgrade.SetAttackText("laser");
        playerController.ActivarNavesFueraSA();
        playerController.MoverNavesAlOrigen();
        shieldFxActive.SetActive(true);
        return laserDirector;
    }

    public override void ActivacionSA()
    {
        base.ActivacionSA();
        navesVivas = playerController.navesVivas;
        isActive = true;
        for (int i = 0; i < navesVivas; i++)
        {
            if (lineas[i] != null)
            {
                lineas[i].Activar();
                lineas[i].SetOrigen(playerController.playerShips[i].transform.position);
            }
        }
        gameAudio.PlaySARayAttack();
    }

    public override void TimeOut()
    {
        // Switches off lines for every ship slot, not only the first navesVivas, so no laser stays
        // on after the attack.
        for (int i = 0; i < playerController.playerShips.Length; i++)
        {
            if (lineas[i] != null)
            {
                lineas[i].Desactivar();
            }
        }
        isActive = false;
        gameAudio.StopSARayAttack();
    }

    public override void DesactivacionSA()
    {
        shieldFxActive.SetActive(false);
    }

    public override void RecibirImput(Vector3 posicion)
    {
        base.RecibirImput(posicion);
        // The base class handles the input first, then every active laser is aimed at the same
        // position.
        ApuntarLaser(posicion);
    }

    private void ApuntarLaser(Vector3 posicion)
    {
        for (int i = 0; i < navesVivas; i++)
        {
            if (lineas[i] != null)
            {
                lineas[i].ApuntarLaser(posicion);
            }
        }
    }
}
