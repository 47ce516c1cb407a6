/*
 * Special attack that rains bombs. Start builds the bomber ship model from SAGraphicUpgrade.
 * IniciarAnimacion shows the ship and plays its timeline, whose length is the attack duration.
 * Input positions spawn bombs above the touched point, no more often than msBetweenBombs allows.
 * Each bomb gets the enemy, boss and audio references, the upgraded explosion effect and this
 * attack's level in the same frame it is created, so they are set before its Start runs.
 */
using UnityEngine;
using UnityEngine.Playables;

public class SABombController : SATemplateController {

    public EnemyController enemyController;
    public BossController bossController;
    public GameAudio gameAudio;

    public float msBetweenBombs = 200;

    public SAGraphicUpgrade sAGraphicUpgrade;
    public PlayableDirector bombDirector;

    public Bomb bombPrefab;
    public GameObject shipGO;

    private float lastTimeBombThrowed;
    private GameObject bombModel;
    private GameObject explosionFx;

    void Start()
    {
        bombModel = sAGraphicUpgrade.GetBombModel();
        explosionFx = sAGraphicUpgrade.GetExplosionPrefab();
        GameObject shipModel = sAGraphicUpgrade.GetBombShipModel();

        Instantiate(shipModel, shipGO.transform);

    }


    public override void Inicializar(int nivel)
    {
        base.Inicializar(nivel);

        this.nivel = nivel;
    }

    public override float GetDuration()
    {
        return (float)bombDirector.duration;
    }

    public override PlayableDirector IniciarAnimacion()
    {
        shipGO.SetActive(true);
        bombDirector.Play();
        specialAtkUpgrade.SetAttackText("bomb");
        return bombDirector;
    }

    public override void ActivacionSA()
    {
        base.ActivacionSA();
        playerController.ActivarNavesFueraSA();
    }

    public override void DesactivacionSA()
    {
        shipGO.SetActive(false);
    }

    public override void RecibirImput(Vector3 posicion)
    {
        base.RecibirImput(posicion);
        // Rate limit: with the default 200 ms, a throw at 4.0 s blocks further throws until 4.2 s.
        if (Time.timeSinceLevelLoad > lastTimeBombThrowed)
        {
            LanzarBomba(posicion);
            lastTimeBombThrowed = Time.timeSinceLevelLoad + msBetweenBombs / 1000;
        }
    }

    private void LanzarBomba(Vector3 posicion)
    {
        // Bombs appear 15 units above the input point and fall from there.
        Bomb bomb = Instantiate(bombPrefab, posicion + new Vector3(0,15,0),bombPrefab.transform.rotation).GetComponent<Bomb>();
        // The model is added to each spawned bomb, not to the prefab.
        Instantiate(bombModel, bomb.transform);
        bomb.SetControllers(enemyController, bossController, gameAudio);
        bomb.explosionPrefab = explosionFx;
        bomb.SetLevel(nivel);
    }




}
