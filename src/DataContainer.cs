/*
 * Provides one shared holder of the game's data assets: Instance reuses a DataContainer already in
 * memory or creates one, and OnEnable fills each array that is still null from its Resources
 * folder.
 */
using UnityEngine;

/// <summary>
/// Game data loaded from Resources. Files are named by id, so each array comes back in id order.
/// </summary>
public class DataContainer : ScriptableObject
{
    static DataContainer _instance = null;

    public static DataContainer Instance
    {
        get
        {
            // Unity's bool conversion also treats a destroyed object as missing, so a destroyed
            // instance is looked up again.
            if (!_instance)
            {
                DataContainer[] dc = Resources.FindObjectsOfTypeAll<DataContainer>();
                if (dc.Length > 0)
                {
                    _instance = dc[0];
                }
            }

            if (!_instance)
            {
                // A freshly created instance runs OnEnable, which loads the arrays, so Instance
                // never returns null.
                _instance = ScriptableObject.CreateInstance<DataContainer>();
            }

            return _instance;
        }
    }

    public Ship[] ships;
    public HangarUpgrade[] hangarUpgrades;
    public SpecialAttack[] specialAttacks;
    public Planeta[] planetas;

    public void OnEnable()
    {
        // Only a null array is loaded, so an array that is already assigned is kept as it is.
        if (ships == null)
        {
            ships = Resources.LoadAll<Ship>("Data/Ships");
        }
        if (hangarUpgrades == null)
        {
            hangarUpgrades = Resources.LoadAll<HangarUpgrade>("Data/HangarUpgrades");
        }
        if (specialAttacks == null)
        {
            specialAttacks = Resources.LoadAll<SpecialAttack>("Data/SpecialAttacks");
        }
        if (planetas == null)
        {
            planetas = Resources.LoadAll<Planeta>("Data/Planetas");
        }
    }

    /// <summary>
    /// Matches on the id field, not the array index, and returns null when no upgrade has that id.
    /// </summary>
    public HangarUpgrade GetHangarUpgradeByID(int id)
    {
        foreach (HangarUpgrade hangarUpgrade in hangarUpgrades)
        {
            if (hangarUpgrade.id == id)
            {
                return hangarUpgrade;
            }
        }
        return null;
    }
}
