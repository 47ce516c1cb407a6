/*
 * Keeps the player's progress and money in one shared ScriptableObject. Level and experience are
 * packed into the float CloudVariables.LevelAndExp: the integer part is the level, and the
 * fraction is the share of that level's requirement already earned. OnEnable must run before the
 * experience methods, because it creates the cloud int and caches the requirement for the current
 * level. AumentarExperiencia refreshes that cache after each level-up, and the money and
 * experience changes are written to disk at once.
 */
using UnityEngine;
using Random = UnityEngine.Random;
using Mathf = UnityEngine.Mathf;
using CloudOnce;
using CloudOnce.Internal;
using UnityEngine.SceneManagement;
using System;


public class SEngine : ScriptableObject
{
    private static SEngine _instance = null;

    private CloudPrefs.CloudInt lastLevelComplete;
    private int expNecesariaParaSiguienteNivel;

    // Instance
    public static SEngine Instance {
        get {
            // Reuses an already loaded asset before creating one, so all callers share the same
            // instance.
            if (!_instance) {
                // First try and find the instance in the already loaded assets (level related)
                var engines = Resources.FindObjectsOfTypeAll<SEngine>();
                if (engines.Length > 0) {
                    _instance = engines[0];
                }
            }

            if (!_instance) {
                // Still nothing found, create the instance
                _instance = ScriptableObject.CreateInstance<SEngine>();
            }

            return _instance;
        }
    }


    public void OnEnable()
    {
        lastLevelComplete = new CloudPrefs.CloudInt("LastLevelCompleted", PersistenceType.Highest, 0);

        // Relies on LevelAndExp already being loaded, since the cached requirement comes from
        // GetLevel.
        CalcularMaximoExperiencia();
    }


    // Lastlevel_completed

    public int GetLastLevelCompleted()
    {
        return lastLevelComplete.Value;
    }

    public void SetLastHistoryLevel(int level)
    {
        lastLevelComplete.Value = level;
    }

    public int CalcularDineroPorAnuncio()
    {
        int dineroBase = 300;
        int dineroPorArea = CloudVariables.Area * 20;
        // Example: area 2 and last level 5 give 300 + 40 + 100 = 440.
        int dineroPorLastHistoryLevel = lastLevelComplete.Value * 20;

        int dineroPorAnuncio = dineroBase + dineroPorArea + dineroPorLastHistoryLevel;

        return dineroPorAnuncio;
    }

    // Maxima experiencia

    public void CalcularMaximoExperiencia()
    {
        expNecesariaParaSiguienteNivel = CalcularMaximoExperenciaParaNivel(GetLevel());
    }

    /// <summary>
    /// Piecewise linear in three bands: +25 per level up to 15, +45 up to 30, then +70. Examples:
    /// level 10 gives 850, level 20 gives 1200, level 40 gives 2350.
    /// </summary>
    public int CalcularMaximoExperenciaParaNivel(int nivel)
    {
        int maxExp = 0;
        int lowerLevelsIncrease = 0;

        int initialMaxExp = 600;
        int increasePerLevel = 25;
        int maxIncreasePerLevel1 = 45;
        int maxIncreasePerLevel2 = 70;
        int increaseTreeshold1 = 15;
        int increaseTreeshold2 = 30;

        if (nivel <= increaseTreeshold1)
        {
            maxExp = initialMaxExp + (nivel * increasePerLevel);
        } else if (nivel <= increaseTreeshold2)
        {
            lowerLevelsIncrease = increaseTreeshold1 * increasePerLevel;
            maxExp = initialMaxExp + lowerLevelsIncrease + (nivel - increaseTreeshold1) * maxIncreasePerLevel1;
        } else
        {
            lowerLevelsIncrease = (increaseTreeshold1 * increasePerLevel) + ((increaseTreeshold2 - increaseTreeshold1) * maxIncreasePerLevel1);
            maxExp = initialMaxExp + lowerLevelsIncrease + ((nivel - increaseTreeshold2) * maxIncreasePerLevel2);
        }

        return maxExp;
    }


    public void DarPuntoUpgrade()
    {
        CloudVariables.UpgradePoints++;
        DataManager.SaveToDisk();
    }


    public void DisminuirDinero(int cantidadDinero)
    {
        CloudVariables.Dinero -= cantidadDinero;
        DataManager.SaveToDisk();
    }

    public void AumentarDinero(int cantidadDinero)
    {
        // Only gains reach the leaderboard; DisminuirDinero does not touch it.
        LeaderboardController.AddTotalGoldEarnedScore(cantidadDinero);
        CloudVariables.Dinero += cantidadDinero;
        DataManager.SaveToDisk();
    }

    public void AumentarDineroPorAnuncio()
    {
        AumentarDinero(CalcularDineroPorAnuncio());
    }

    public void AumentarExperiencia(int experiencia)
    {
        int totalExperiencia = experiencia + GetExperiencia();
        // Loops so that one large gain can cross several levels, granting one upgrade point per
        // level.
        while(totalExperiencia >= expNecesariaParaSiguienteNivel)
        {
            DarPuntoUpgrade();
            totalExperiencia -= expNecesariaParaSiguienteNivel;
            // Subtracts what was missing to finish the level, so experiencia ends as the leftover
            // for the new level.
            experiencia -= (expNecesariaParaSiguienteNivel - GetExperiencia());
            float nivel = CloudVariables.LevelAndExp;
            nivel++;
            // Flooring drops the old fraction, so the new level starts at zero progress.
            CloudVariables.LevelAndExp = Mathf.Floor(nivel);
            CalcularMaximoExperiencia();
        }

        // Integer division truncates to whole percent. For example, 130 of 850 gives 15, which
        // adds 0.15.
        float porcentajeExp = (experiencia * 100) / expNecesariaParaSiguienteNivel;

        CloudVariables.LevelAndExp = CloudVariables.LevelAndExp + (porcentajeExp / 100);
        DataManager.SaveToDisk();
        // Also pushes the cloud copy, unlike the money methods.
        Cloud.Storage.Save();
    }

    public int GetExperiencia()
    {
        // Floors the fraction times the requirement, so small float errors can lose a point.
        float porcentajeExp = CloudVariables.LevelAndExp - Mathf.FloorToInt(CloudVariables.LevelAndExp);
        return Mathf.FloorToInt(expNecesariaParaSiguienteNivel * porcentajeExp);
    }

    public int GetExpParaSiguienteNivel()
    {
        return expNecesariaParaSiguienteNivel;
    }

    public int GetLevel()
    {
        return Mathf.FloorToInt(CloudVariables.LevelAndExp);

    }

    public int GetArea()
    {
        return CloudVariables.Area;
    }
    
    public int GetDinero()
    {
        return CloudVariables.Dinero;
    }
}
