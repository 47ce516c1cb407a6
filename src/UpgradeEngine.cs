/*
 * A shared store of upgrade data. The Instance getter returns the first loaded UpgradeEngine
 * asset, or creates an empty one if none is loaded. OnEnable loads every Upgrade under Resources
 * Data/Upgrades when no array is assigned, indexes them by id and rechecks each upgrade's lock
 * state against the current levels of its dependencies. Level lookups go through that dictionary,
 * so they rely on OnEnable having run; in tutorial mode every selected level reads as the
 * upgrade's maximum.
 */
using UnityEngine;
using System.Collections.Generic;

public class UpgradeEngine : ScriptableObject
{

    private bool isTutorial = false;
    public void SetTutorial(bool isActive)
    {
        isTutorial = isActive;
    }


    static UpgradeEngine _instance = null;

    public static UpgradeEngine Instance
    {
        get
        {
            // Unity's object null check also treats a destroyed asset as missing, so the search
            // runs again in that case.
            if (!_instance)
            {
                UpgradeEngine[] engines = Resources.FindObjectsOfTypeAll<UpgradeEngine>();
                if (engines.Length > 0)
                {
                    _instance = engines[0];
                }
            }

            if (!_instance)
            {
                _instance = ScriptableObject.CreateInstance<UpgradeEngine>();
            }

            return _instance;
        }
    }

    public Upgrade[] upgrades;

    private Dictionary<int, Upgrade> upgradesDict;

    public void OnEnable()
    {
        if (upgrades == null)
        {
            upgrades = Resources.LoadAll<Upgrade>("Data/Upgrades");
        }
        if (upgradesDict == null)
        {
            PopulateDict();
            FullCheckUpgradeLocked();
        }
    }

    private void PopulateDict()
    {
        upgradesDict = new Dictionary<int, Upgrade>();
        foreach (Upgrade upgrade in upgrades)
        {
            // Dictionary.Add throws on a repeated key, so each upgrade id must be unique.
            upgradesDict.Add(upgrade.id, upgrade);
        }
    }

    //Comprueba el desbloqueo de todos los Upgrades 
    public void FullCheckUpgradeLocked()
    {
        foreach (Upgrade upgrade in upgrades)
        {
            CheckUpgradeLocked(upgrade);
        }
    }

    //Comprobar en un upgrade si esta bloqueado o no, para desbloquearlo o dejarlo como esta
    public void CheckUpgradeLocked(Upgrade upgrade)
    {
        int i = 0;
        // Levels are gathered in the order of dependenciaDe, which is the order ComprobarUnlock
        // receives; an id not in the dictionary contributes -1.
        int[] currentNivelDependencias = new int[upgrade.dependenciaDe.Length];
        //Recuperamos los valores actuales de las dependencias
        foreach (int id in upgrade.dependenciaDe)
        {
            currentNivelDependencias[i] = GetUpgradeCurrentLevel(id);
            i++;
        }
        upgrade.ComprobarUnlock(currentNivelDependencias);

    }

    public int GetUpgradeCurrentLevel(int id)
    {
        Upgrade upgrade;
        upgradesDict.TryGetValue(id, out upgrade);
        if (upgrade != null)
        {
            return upgrade.nivel.Value;
        }
        // -1 marks an id that isn't in the dictionary.
        return -1;
    }

    /// <summary>
    /// Call this after an upgrade's level changes, so every upgrade that lists it as a dependency
    /// re-evaluates its lock; an upgrade listing the same id twice is checked twice.
    /// </summary>
    public void DesbloquearUpgradesDependenDe(int idUpgraded)
    {
        foreach (Upgrade upgrade in upgrades)
        {
            foreach (int dependencia in upgrade.dependenciaDe)
            {
                if (dependencia == idUpgraded)
                {
                    CheckUpgradeLocked(upgrade);
                }
            }
        }
    }

    public int GetUpgradeSelectedLevel(int id)
    {
        Upgrade upgrade;
        upgradesDict.TryGetValue(id, out upgrade);
        // Tutorial mode overrides the saved selection and reports the maximum level for every
        // upgrade.
        if(isTutorial)
        {
           return upgrade.maxLevel;
        }else
        {
            return upgrade.GetSelectedLeved();
        }
        
    }

    public Upgrade GetUpgrade(int id)
    {
        Upgrade upgrade;
        upgradesDict.TryGetValue(id, out upgrade);
        return upgrade;
    }
}
