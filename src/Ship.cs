/*
 * A ship with three upgrade tracks: two regular upgrades and an ultimate. Each track level is a
 * CloudOnce CloudInt keyed by the ship id and created on enable. The PuedeMejorar checks compare a
 * track's level with its maximum, and the Aumentar methods raise one level. ReiniciarNivel resets
 * all three tracks, and every change recomputes the three costs.
 */
using UnityEngine;
using CloudOnce;

[CreateAssetMenu(menuName = "ScriptableObjects/Ships")]
public class Ship : ScriptableObject {

    public int id;
    public int areaUnlock;
    public string nombre;
    [TextArea(3, 10)]
    public string description;
    [TextArea(3, 10)]
    public string ultimateDescription;

    public string nombreMejora1;
    public string nombreMejora2;


    public int mejora1CosteBase;
    public int mejora2CosteBase;
    public int ultimateCosteBase;

    public int maxLevelUltimate;

    public int maxLevelMejora1;
    public int maxLevelMejora2;

    public int mejora1CostePorNivel;
    public int mejora2CostePorNivel;
    public int ultimateCostePorNivel;

    public GameObject shipPrefab;
    public Sprite shipSprite;
    public float factorEscala = 1.0f;

    [HideInInspector]
    public CloudPrefs.CloudInt mejora1Level;
    [HideInInspector]
    public CloudPrefs.CloudInt mejora2Level;
    [HideInInspector]
    public CloudPrefs.CloudInt ultimateLevel;
    [HideInInspector]
    public int mejora1Coste;
    [HideInInspector]
    public int mejora2Coste;
    [HideInInspector]
    public int ultimateCoste;


    private void OnEnable()
    {
        mejora1Level = new CloudPrefs.CloudInt("Mejora1" + id, PersistenceType.Highest, 1, 1);
        mejora2Level = new CloudPrefs.CloudInt("Mejora2" + id, PersistenceType.Highest, 1, 1);
        ultimateLevel = new CloudPrefs.CloudInt("UltimateMejora" + id, PersistenceType.Highest, 1, 1);
        CalcularCostes();

    }


    public bool PuedeMejorar1()
    {
        // A level equal to or above the maximum blocks upgrades, so level 5 with a maximum of 5
        // returns false.
        if (mejora1Level.Value < maxLevelMejora1)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public bool PuedeMejorar2()
    {
        if (mejora2Level.Value < maxLevelMejora2)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public bool PuedeMejorarUltimate()
    {
        if (ultimateLevel.Value < maxLevelUltimate)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public void AumentarMejora1()
    {
        // The increment does not consult maxLevelMejora1; that limit is only checked in
        // PuedeMejorar1.
        mejora1Level.Value++;
        CalcularCostes();
    }

    public void AumentarMejora2()
    {
        mejora2Level.Value++;
        CalcularCostes();
    }

    public void AumentarUltimate()
    {
        ultimateLevel.Value++;
        CalcularCostes();
    }

    public void ReiniciarNivel()
    {
        // Each CloudInt goes back to its own default before the costs are recomputed.
        mejora1Level.Reset();
        mejora2Level.Reset();
        ultimateLevel.Reset();
        CalcularCostes();
    }

    public void CalcularCostes()
    {

        // Each cost is linear in its level. Level 3 with 50 per level and a base of 100 costs 250.
        mejora1Coste = mejora1Level.Value * mejora1CostePorNivel + mejora1CosteBase;
        mejora2Coste = mejora2Level.Value * mejora2CostePorNivel + mejora2CosteBase;
        ultimateCoste = ultimateLevel.Value * ultimateCostePorNivel + ultimateCosteBase;
    }
}
