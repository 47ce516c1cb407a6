/*
 * Works out which content is unlocked from the game mode, the current level, the current area and
 * the last completed level. It then hands the unlocked special attacks to SpecialAttackController.
 * Start runs the check once, and this code only ever sets the unlock flags to true.
 */
using System.Collections.Generic;
using UnityEngine;

public class UnlockController : MonoBehaviour
{
    public ModeController modeController;
    public GameController gameController;
    public AdvanceController areaController;
    public SpecialAttackController specialAttackController;

    private bool isAsteroidsUnlocked;
    private bool isDestroyerBossUnlocked;

    private void Start()
    {
        ComprobarDesbloqueos();
    }

    public void ComprobarDesbloqueos()
    {
        if (modeController.modo == ModeController.MODO_HISTORIA && gameController.GetLevelActual()> 10)
        {
            isAsteroidsUnlocked = true;
        }

        if (modeController.modo == ModeController.MODO_NEWAREAS)
        {
            if (areaController.area > 7 || SEngine.Instance.GetLastLevelCompleted() > 10)
            {
                isAsteroidsUnlocked = true;
            }
        }

        if (SEngine.Instance.GetLastLevelCompleted() >= 10 ||gameController.GetLevelActual() == 10)
        {
            isDestroyerBossUnlocked = true;
        }
        ComprobarSADesbloqueados();
    }

    public void ComprobarSADesbloqueados() 
    {
        // Example: area 3 with last completed level 5 gives 7, so an entry unlocks when its
        // gamesToUnlock is 7 or less.
        int lastPASSLevel = areaController.area - 1 + SEngine.Instance.GetLastLevelCompleted();

        SATemplateController[] controladores = specialAttackController.GetAllSA();      // Pillo los SA creados y configurados en escena
        List<SATemplateController> listaSAActivos = new List<SATemplateController>();

        // Pillo los upgrades y veo los que están desbloqueados.
        foreach (SpecialAttack SA in DataContainer.Instance.specialAttacks) 
        {
            foreach(SATemplateController controlador in controladores) 
            {
                // A controller is added once for each matching entry, so two entries with the same
                // tipo add it twice.
                if (SA.tipo == controlador.tipo && lastPASSLevel >= SA.gamesToUnlock) 
                {
                    listaSAActivos.Add(controlador);
                }
            }
        }

        // SetControladoresActivos also applies the saved levels to these controllers.
        specialAttackController.SetControladoresActivos(listaSAActivos.ToArray());
    }

    public bool IsDestroyerBossUnlocked()
    {
        return isDestroyerBossUnlocked;
    }

    // Getters

    public bool IsAsteroidsUnlocked()
    {
        return isAsteroidsUnlocked;
    }
}
