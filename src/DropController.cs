/*
 * Decides whether anything drops at a given position and instantiates it. A special-attack drop
 * comes once per area after a randomly chosen advance point. Otherwise a random roll chooses among
 * a power-up, an experience capsule and a coin, with power-ups spaced by unpaused frames and
 * capsules limited per area. Start fetches models, pickup effects and the sound from
 * UpgradeController and puts them on the Drop templates, and each area change resets the counters
 * and re-rolls the special-attack point.
 */
using System;
using UnityEngine;
public class DropController : MonoBehaviour
{
    public Drop coinDrop;
    public Drop specialAttackDrop;
    public Drop powerUpDrop;
    public Drop expCapsuleDrop;
    public AudioSource dropPickUpAS;
    public UpgradeController upgradeController;
    public AdvanceController areaController;
    public ModeController modeController;

    public int framesBetweenPowerUps = 600;
    /// <summary>
    /// A drop happens only when a 0–99 roll exceeds this value, so 80 gives 19 chances in 100;
    /// ChangeDropChance shifts it.
    /// </summary>
    public int dropChance = 80; //Probabilidad de soltar.. 90 = 10% soltar.
    private bool dropAllowed = true;
    private bool canActivateSpecialAttack = true;

    private GameObject coinModel;
    private GameObject specialAttackModel;
    private GameObject powerUpModel;
    private GameObject expModel;

    private bool paused;
    private int powerUpCont;
    private int expCapsuleCont;
    /// <summary>
    /// Advance value at which the special-attack drop becomes due in the current area.
    /// </summary>
    private int specialAttackDropAt;

    void Start()
    {
        coinModel = upgradeController.GetDropCoin();

        specialAttackModel = upgradeController.GetDropSpecialAttack();

        powerUpModel = upgradeController.GetDropPowerUp();

        expModel = upgradeController.GetDropExp();

        // Set on the template Drop objects, so every clone made by Drop carries them.
        coinDrop.pickUpFX = upgradeController.GetFxDropCoinPickUp();

        specialAttackDrop.pickUpFX = upgradeController.GetFxDropSAPickUp();

        powerUpDrop.pickUpFX = upgradeController.GetFxDropPowerPickUp();

        expCapsuleDrop.pickUpFX = upgradeController.GetFxDropExpPickUp();

        coinDrop.dropPickUpAS = dropPickUpAS;
        specialAttackDrop.dropPickUpAS = dropPickUpAS;
        powerUpDrop.dropPickUpAS = dropPickUpAS;
        expCapsuleDrop.dropPickUpAS = dropPickUpAS;

        areaController.OnNewArea += OnNewArea;
        CalcularSpecialAttack();
    }

    void Update()
    {
        if (!paused)
        {
            // Power-up spacing is measured in frames counted here, and pausing stops the count.
            powerUpCont++;
        }
    }

    private void CalcularSpecialAttack()
    {
        bool specialAttackAllowed = true;
        switch (modeController.modo)
        {
            case ModeController.MODO_TUTORIAL:
                specialAttackAllowed = false;
                break;
            case ModeController.MODO_HISTORIA:
                // Integer roll of 0 to 100, so values below 70 are 70 of 101 outcomes; other modes
                // use 60, and the tutorial never allows the drop.
                int chance1 = UnityEngine.Random.Range(0, 101);
                if (chance1 < 70)
                {
                    specialAttackAllowed = true;
                }
                else
                {
                    specialAttackAllowed = false;
                }
                break;
            default:
                int chance2 = UnityEngine.Random.Range(0, 101);
                if (chance2 < 60)
                {
                    specialAttackAllowed = true;
                }
                else
                {
                    specialAttackAllowed = false;
                }
                break;
        }

        if (specialAttackAllowed)
        {
            int maximumAdvance = areaController.GetMaximunAdvance();
            // Integer percentages of the area length; Range excludes the maximum, so a maximum of
            // 500 gives a point from 100 to 399.
            int minAdvance = maximumAdvance * 20 / 100;
            int maxAdvance = maximumAdvance * 80 / 100;
            specialAttackDropAt = UnityEngine.Random.Range(minAdvance, maxAdvance);
            canActivateSpecialAttack = true;
        }
        else
        {
            canActivateSpecialAttack = false;
        }
    }

    public void SetPause(bool _paused)
    {
        paused = _paused;
    }

    public void CheckAndSpawnDrop(Vector3 position)
    {
        if (dropAllowed)
        {
            // Once the advance reaches the point, the next call drops the special attack without
            // the chance roll, and clearing the flag stops it repeating.
            if (areaController.GetCurrentAdvance() >= specialAttackDropAt && canActivateSpecialAttack)
            {
                canActivateSpecialAttack = false;
                Drop(specialAttackDrop, specialAttackModel, position);
            }
            else
            {
                // Integer Range returns 0 to 99 even though the result is stored as a float.
                float chance = UnityEngine.Random.Range(0, 100);
                if (chance > dropChance)
                {
                    float chance2 = UnityEngine.Random.Range(0, 100);
                    // Of a successful roll, 71–99 aims at a power-up, 36–70 at a capsule and 0–35
                    // at a coin.
                    if (chance2 > 70)
                    {
                        if (powerUpCont >= framesBetweenPowerUps)
                        {
                            powerUpCont = 0;
                            Drop(powerUpDrop, powerUpModel, position);
                        }
                        else
                        {
                            // A blocked power-up or capsule re-runs the whole check, so the result
                            // may be another type or nothing at all.
                            CheckAndSpawnDrop(position);
                        }
                    }
                    else if(chance2 > 35)
                    {
                        // At most seven capsules per area; OnNewArea resets the count.
                        if(expCapsuleCont < 7)
                        {
                            expCapsuleCont++;
                            Drop(expCapsuleDrop, expModel, position);
                        }
                        else
                        {
                            CheckAndSpawnDrop(position);
                        }
                    }
                    else
                    {
                        Drop(coinDrop, coinModel, position);
                    }
                }
            }
        }
    }

    public void SetDropAllowed(bool allowed)
    {
        dropAllowed = allowed;
    }

    private void OnNewArea()
    {
        expCapsuleCont = 0;
        powerUpCont = 0;
        // CalcularSpecialAttack sets this back to false if the new roll disallows the drop.
        canActivateSpecialAttack = true;
        CalcularSpecialAttack();
    }

    public void ChangeDropChance(int noChanceToAdd)
    {
        // Positive values make drops rarer and negative ones more common.
        dropChance += noChanceToAdd;
    }

    [ContextMenu("TestDropAll")]
    public void TestDropAll()
    {
        Drop(coinDrop, coinModel, new Vector3(0, 0, 30));

        Drop(specialAttackDrop, specialAttackModel, new Vector3(0, 0, 25));

        Drop(powerUpDrop, powerUpModel, new Vector3(0, 0, 20));

        Drop(expCapsuleDrop, expModel, new Vector3(0, 0, 15));
    }

    [ContextMenu("TestCoinDrop")]
    public void TestDropCoinp()
    {
        Drop(coinDrop, coinModel, new Vector3(0, 0, 20));
    }

    [ContextMenu("TestDropSpecialAttackp")]
    public void TestDropSpecialAttackp()
    {
        Drop(specialAttackDrop, specialAttackModel, new Vector3(0, 0, 20));
    }

    [ContextMenu("TestDropPoweruP")]
    public void TestDropPowerUp()
    {
        DropPowerUp(new Vector3(0, 0, 20));
    }

    public void DropPowerUp(Vector3 startPosition)
    {
        Drop(powerUpDrop, powerUpModel, startPosition);
    }

    public void Drop(Drop prefab, GameObject model, Vector3 position)
    {
        GameObject newDrop = Instantiate(prefab.gameObject, position, prefab.transform.rotation);
        // The model is parented to the clone, so the template itself holds no model.
        Instantiate(model, newDrop.transform);
    }

}
