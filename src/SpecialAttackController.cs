/*
 * Runs the timed special-attack sequence and holds boss spawning back while one is in progress.
 * ActivarSpecialAttack freezes time, picks one active SATemplateController and plays its intro
 * timeline. ResumeTime waits for that timeline to end, restores time and starts
 * StartSpecialAttack. That coroutine wraps the attack between PreActivarSpecialAttack and
 * PostActivarSpecialAttack and stops enemy spawning four seconds before the end. It then freezes
 * time again while the player picks a position. SiguienteSpawnBoss waits for any running attack to
 * finish before raising OnBossReadyToSpawn.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Playables;
using TMPro;
using System;
using System.Collections.Generic;

public class SpecialAttackController : MonoBehaviour 
{
    public PlayerController playerController;
    public EnemyController enemyController;
    public DropPicker dropPicker;
    public DropController dropController;
    public GameObject laserPrefab;
    public GameObject specialAttackUI;
    public SATemplateController[] controladores;
    public TextMeshProUGUI specialAtkTxt;
    public SpecialAttackUIUpgrade specialAttackUiUpgrade;
    public AdvanceController areaController;
    public GameController gameController;
    public Action OnBossReadyToSpawn;

    public List<SALaser> lineas = new List<SALaser>(); 

    public float msSpecialAttackDuration = 2000;
    /// <summary>
    /// True from activation until the end of StartSpecialAttack; both ActivarSpecialAttack and the
    /// boss-spawn check test it.
    /// </summary>
    bool specialAttackEnCurso = false;
    /// <summary>
    /// Set once the boss-ready event has been raised and cleared only by NextArea, so no special
    /// attack can start between those two points.
    /// </summary>
    bool avisadoBossPreparado = false;
    private SATemplateController saActivo;
    private SATemplateController[] controladoresActivos;

    [HideInInspector] public bool isActive = false;

    [HideInInspector]public PowerUpType tipo;

    private void Awake() 
    {
        // areaController must be assigned before Awake; this file never removes the handler.
        areaController.OnNewArea += NextArea;
    }

    private void NextArea() 
    {
        avisadoBossPreparado = false;
    }

    public enum PowerUpType 
    {
        /// <summary>
        /// TIPO_ADD is -1, so the members after it take the values 0 through 3 in order.
        /// </summary>
        TIPO_ADD = -1,
        TIPO_BOMB,
        TIPO_RAY,
        TIPO_GUNSHIP,
        TIPO_JULK
    }

    public void SiguienteSpawnBoss() 
    {
        StartCoroutine(CheckBossSpawn());
    }

    /// <summary>
    /// Polls once per frame, even at timeScale 0. If no handler is attached, the loop still ends
    /// but avisadoBossPreparado stays false.
    /// </summary>
    private IEnumerator CheckBossSpawn() 
    {
        bool acabado = false;
        while (!acabado) 
        {
            if (!specialAttackEnCurso) 
            {
                acabado = true;
                if (OnBossReadyToSpawn != null) 
                {
                    OnBossReadyToSpawn();
                    avisadoBossPreparado = true;
                }
            }
        yield return null;
        }
    } 

    public SATemplateController[] GetAllSA() 
    {
        return controladores;
    }

    public void SetControladoresActivos(SATemplateController[] listaActivos)
    {
        controladoresActivos = listaActivos;
        PonerNivelesSA();
    }

    /// <summary>
    /// Needs controladoresActivos to be set and DataContainer.Instance.specialAttacks to be loaded.
    /// Every active controller whose tipo matches an entry is initialised with that entry's level.
    /// Entries with id 4 and 5 also feed the drop picker radius and the death wave.
    /// </summary>
    public void PonerNivelesSA() 
    {
        // Recibimos los datos del upgrader system. Estos deben de ser cargados antes.
        foreach (SpecialAttack sa in DataContainer.Instance.specialAttacks) 
        {
            foreach( SATemplateController controlador in controladoresActivos) 
            {
                if (controlador.tipo == sa.tipo) 
                {
                    controlador.Inicializar(sa.nivel.Value);
                }
            }

            if (sa.id == 4) 
            {
                //A más nivel, mayor radio del drop picker
                float radio = 0.5f + 0.2f * sa.nivel.Value;
                // Example: level 3 gives 0.5 + 0.6 = 1.1, and level 0 keeps the radius at 0.5.
                dropPicker.SetRadius(radio);
            }

            if (sa.id == 5)
            {
                finalDeathWaveLevel = sa.nivel.Value;
            }
        }
    }

    public void InputRecibido(Vector3 posicion) 
    {
        // saActivo is null before the first activation and again after each StartSpecialAttack
        // ends.
        saActivo.RecibirImput(posicion);
        dropPicker.RecibirInput(posicion);
        
    }

    public int GetIndex() 
    {
        // The last pick is kept in PlayerPrefs, so it carries across scenes and sessions.
        int lastIndex = PlayerPrefs.GetInt("lastSpecialAttackIndex", -1);
        // Integer Random.Range excludes the upper bound, so index lies in 0 to Length-1.
        int index = UnityEngine.Random.Range(0, controladoresActivos.Length);
        if (controladoresActivos.Length > 1) 
        {
            // With more than one controller, a repeat of the last pick is redrawn by recursion
            // until it differs. With a single controller the result is always 0.
            if (index == lastIndex) 
            {
                index = GetIndex();
            }
        }

        PlayerPrefs.SetInt("lastSpecialAttackIndex", index);
        PlayerPrefs.Save();
        return index;
    }

    /// <summary>
    /// Time is frozen before the intro starts, so gameplay stays still while the timeline plays.
    /// The ContextMenu entry lets this be run from the inspector.
    /// </summary>
    [ContextMenu("ModoPowerUp")]

    public void ActivarSpecialAttack() 
    {
        // Comprobar si el special attack no está activo por si acaso.
        if (!specialAttackEnCurso && !avisadoBossPreparado) 
        {
            specialAttackEnCurso = true;
            Time.timeScale = 0;
            int index = GetIndex();
            saActivo = controladoresActivos[index];   // Pillar el specialAttack pertinente al indice

            gameController.ActivarCambioDeCamara();
            PlayableDirector director = saActivo.IniciarAnimacion();
            isActive = true;
            StartCoroutine(ResumeTime(director));
        }
    }

    IEnumerator ResumeTime(PlayableDirector actualDirector) 
    {
        bool salir = false;
        while (!salir) 
        {
            // Yielding null still resumes every frame at timeScale 0, so this loop keeps polling
            // until the director's graph is no longer valid.
            if (!actualDirector.playableGraph.IsValid()) 
            {
                salir = true;
            }
        yield return null;
        }
        gameController.PutTimeScaleTo1();

        StartCoroutine(StartSpecialAttack());
    }

    public void PreActivarSpecialAttack() 
    {
        // Paired with the -10 in PostActivarSpecialAttack; both must run the same number of times
        // or the drop chance drifts.
        dropController.ChangeDropChance(10);
        areaController.SetIsInSpecialAttack(true);
        playerController.ActivarSpecialAttack();
        enemyController.ActivarSpecialAttack();
        // Activar Drop Picker.
        dropPicker.ActivarDropPicker();
    }

    public void PostActivarSpecialAttack() 
    {
        dropController.ChangeDropChance(-10);
        dropPicker.DesactivarDropPicker();
        playerController.DesActivarSpecialAttack();
        playerController.DesactivateChoosePosition();
        enemyController.DesactivarSpecialAttack();
        ApplyDeathWave();
        
        areaController.SetIsInSpecialAttack(false);
        gameController.CambioDeCamaraAcabado();
    }

    /// <summary>
    /// Set from the entry with id 4 ... rather, from id 5 in PonerNivelesSA; it is the number of
    /// enemies the death wave hits.
    /// </summary>
    int finalDeathWaveLevel = 0;
    public void ApplyDeathWave() 
    {
        // Hits the first finalDeathWaveLevel enemies in the order GetAllEnemies returns them, each
        // with 9999999 damage. The bounds and null checks skip slots that are past the array or
        // empty. Example: level 2 with three enemies hits indices 0 and 1, and level 0 hits none.
        GenericEnemy[] currentEnemies = enemyController.GetAllEnemies();
        for (int i = 0; i < finalDeathWaveLevel; i++) 
        {
            if (i < currentEnemies.Length && currentEnemies[i] != null) 
            {
                currentEnemies[i].OnTakeDamage(9999999f);
            }
        }
        
    }

    public void QuitarProjectiles() 
    {
        var objectsToDrop = FindObjectsOfType<StalkerProjectile>();
        for (int i = 0; i < objectsToDrop.Length; i++) {
            if (objectsToDrop[i].gameObject.activeSelf) {
                Destroy(objectsToDrop[i].gameObject);
            }
        }
    }

    public void QuitSATutorial() 
    {
        saActivo.QuitTutorial();
    }

    IEnumerator StartSpecialAttack() 
    {
        float timeLastToStopEnemies = 4f;
        
        saActivo.ActivacionSA();
        PreActivarSpecialAttack();
        // Example: msDuracion 10000 gives a 6 s wait, after which spawning stops and the last 4 s
        // run. These waits use scaled time, unlike the realtime waits below.
        yield return new WaitForSeconds((saActivo.msDuracion / 1000f) - timeLastToStopEnemies);
        enemyController.StopSpecialAttackSpawnEnenemies();
        yield return new WaitForSeconds(timeLastToStopEnemies);
        
        isActive = false;
        specialAttackUI.SetActive(true);
        saActivo.TimeOut();
        QuitarProjectiles();
        specialAttackUiUpgrade.SetNormalText("time is up!");
        // Game time is frozen from here on, so the later waits use real time.
        Time.timeScale = 0;
        yield return new WaitForSecondsRealtime(1f);
        playerController.ActivateChoosePosition();
        specialAttackUiUpgrade.SetNormalText("time is up! select your position");
        yield return StartCoroutine(SelectPosition());
        yield return new WaitForSecondsRealtime(3);
        gameController.PutTimeScaleTo1();
        specialAttackUI.SetActive(false);
        saActivo.DesactivacionSA();
        // Cleared before PostActivarSpecialAttack, so a pending CheckBossSpawn can finish on its
        // next frame.
        specialAttackEnCurso = false;
        saActivo = null;
        PostActivarSpecialAttack();
    }

    /// <summary>
    /// Counts frames, not seconds, so the player gets 120 frames (two seconds at 60 fps). If no
    /// destination is chosen in that span, the ships are moved back to the origin.
    /// </summary>
    IEnumerator SelectPosition() 
    {
        bool regresar = false;
        int cont = 0;
        while (!regresar) 
        {
            yield return null;
            if (playerController.haElegidoDestino) 
            {
                regresar = true;
            }

            // Hacer que si pasa un tiempo, el sistema le ponga a la posición del mapa
            cont++;
            if (cont >= 120) 
            {
                regresar = true;
            }
        }
        // Hacer que si es el caso, el jugador se mueva a la posición por defecto.
        if (!playerController.haElegidoDestino) 
        {
            playerController.MoverNavesAlOrigen();
        }
    }
}
