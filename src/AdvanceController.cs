/*
 * Tracks progress through the current area and runs the move to the next one. Update adds speed to
 * currentAdvance every frame while advancing is on and no special attack is running. When
 * currentAdvance reaches nextContToAdvance, advancing stops, endReached latches and CheckBossSpawn
 * may stop enemy rounds and prepare a boss. GoNextArea runs a timed camera and hyperspeed sequence
 * that ends in NextArea, which resets the counter, increments both the local and the cloud-saved
 * area, relabels the area text and restarts advancing before OnNewArea fires.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Cinemachine;
using UnityEngine.UI;
using CloudOnce;
using TMPro;

public class AdvanceController : MonoBehaviour
{
    public ModeController modeController;

    public GameObject areaTextGO;

    public Text areaIndicatorTxt;
    public TextMeshProUGUI areaText;

    public BossController bossController;
    public EnemyController enemyController;
    public BackgroundController backgroundController;
    public PlayerController playerController;
    public GameController gameController;
    public AudioSource hyperSpeedAS;
    public GameObject hyperSpeedFX;
    public CinemachineVirtualCamera vCamera;

    [HideInInspector]
    public int area;

    /// <summary>
    /// Counts areas crossed in this session only and starts at 0 in Start, while area is loaded
    /// from the cloud-saved value in Awake.
    /// </summary>
    private float avanzado;

    public float nextContToAdvance = 5000;

    public float speed = 1;
    /// <summary>
    /// Grows by speed once per frame, not per second, so with speed 1 and nextContToAdvance 5000 an
    /// area takes 5000 frames.
    /// </summary>
    private float currentAdvance;

    private bool isAdvancing;
    private bool isInSpecialAttack;
    /// <summary>
    /// Stays true once the end is reached, so the boss check runs only once per area; only NextArea
    /// clears it.
    /// </summary>
    private bool endReached;
    private bool spawnBoss = true;

    public System.Action OnNewArea;

    private void Awake()
    {
        area = CloudVariables.Area;
    }

    private void Start()
    {
        avanzado = 0;
        SetTextArea();
    }

    private void Update()
    {
        if (isAdvancing && !endReached && !isInSpecialAttack)
        {
            currentAdvance += speed;
            if (currentAdvance >= nextContToAdvance)
            {
                isAdvancing = false;
                endReached = true;
                CheckBossSpawn();
            }
        }
    }

    public void SetSpawnBoss(bool _spawnBoss)
    {
        spawnBoss = _spawnBoss;
    }

    private void SetTextArea()
    {
        // Any mode other than these three leaves both texts unchanged.
        if (modeController.modo == ModeController.MODO_NEWAREAS)
        {
            SetText("Area " + area);
        }
        else if (modeController.modo == ModeController.MODO_HISTORIA)
        {
            SetText("Level " + FindObjectOfType<HistoryManager>().GetCurrentHistoryLevel());
        }
        else if (modeController.modo == ModeController.MODO_TUTORIAL)
        {
            SetText("Goum Planet");
        }
    }

    private void SetText(string text)
    {
        areaText.text = text;
        areaIndicatorTxt.text = text;
    }

    public void SetIsInSpecialAttack(bool _isInSpecialAttack)
    {
        isInSpecialAttack = _isInSpecialAttack;
    }

    public void SetAdvance(bool _isAdvancing)
    {
        isAdvancing = _isAdvancing;
    }

    public void CheckBossSpawn()
    {
        if (spawnBoss)
        {
            enemyController.spawnRoundsOfEnemies = false;
            bossController.PrepararLanzamientoNuevoBoss();
        }
    }

    [ContextMenu("Test boss")]
    public void TestBoss()
    {
        bossController.NuevoBoss();
    }

    [ContextMenu("Go Next Area")]
    public void GoNextArea()
    {
        StartCoroutine(MoveToNextArea());
    }

    public void NextArea()
    {
        bossController.SetBoss(BossController.BOSS_RANDOM);
        CloudVariables.Area = CloudVariables.Area + 1;
        area++;
        avanzado += 1;
        currentAdvance = 0;
        SetTextArea();
        isAdvancing = true;
        endReached = false;
    }

    public float GetAreasAdvanced()
    {
        return avanzado;
    }

    public int GetMaximunAdvance()
    {
        return (int)nextContToAdvance;
    }

    public int GetCurrentAdvance()
    {
        return (int)currentAdvance;
    }

    public float GetAvance()
    {
        // Fraction of the area done, e.g. 2500 of 5000 gives 0.5.
        return currentAdvance / nextContToAdvance;
    }

    public float GetTotalAdvancedWithFormat()
    {
        // Whole areas crossed plus the current fraction, e.g. 2 areas crossed and half of the
        // third gives 2.5.
        return GetAreasAdvanced() + GetAvance();
    }

    private IEnumerator MoveToNextArea()
    {
        playerController.MoverNavesAlOrigen();
        gameController.ActivarCambioDeCamara();
        // A priority of 222 makes Cinemachine prefer this camera over lower-priority ones while
        // the effect plays, until it is set back to 1.
        vCamera.Priority = 222;
        yield return new WaitForSeconds(2f);

        hyperSpeedAS.Play();
        hyperSpeedFX.SetActive(true);
        yield return new WaitForSeconds(1f);
        backgroundController.NuevoBackgroundArea();
        yield return new WaitForSeconds(1f);
        hyperSpeedFX.SetActive(false);
        vCamera.Priority = 1;

        yield return new WaitForSeconds(2f);
        // NextArea runs about 6 seconds after the sequence starts, once the effect is over, and
        // the area label stays visible for 4 more seconds.
        NextArea();
        areaTextGO.SetActive(true);
        gameController.CambioDeCamaraAcabado();
        if (OnNewArea != null)
        {
            OnNewArea();
        }
        yield return new WaitForSeconds(4f);
        areaTextGO.SetActive(false);
    }
}
