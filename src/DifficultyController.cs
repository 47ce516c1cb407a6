/*
 * Turns the current area, the last completed level and the game mode into a difficulty level, an
 * early-game multiplier capped at 1, and a boss health bonus built from both.
 */
using UnityEngine;

public class DifficultyController : MonoBehaviour
{
    public ModeController modeController;
    public PlayerController playerController;
    public AdvanceController areaController;
    public GameController gameController;

    public float GetBossHpDifficultBalance()
    {
        int porcentajeAdicionalVida = 0;
        // Base 40 plus the level, capped at 100, then multiplied by the power-ups collected: level
        // 1 with 3 power-ups at multiplier 0.6 gives 41 × 3 × 0.6 = 73.8.
        int difficultyLevel = 40 + GetDifficultyLevel();
        if(difficultyLevel > 100)
        {
            difficultyLevel = 100;
        }
        porcentajeAdicionalVida = difficultyLevel * playerController.powerUpsCogidos;
        return porcentajeAdicionalVida * GetStartEasyMultipler();
    }

    public int GetDifficultyLevel()
    {
        int currentDifficultyLevel = 0;
        int areaAux = this.areaController.area - 1 + SEngine.Instance.GetLastLevelCompleted();
        int multipleWorldLevel = this.areaController.area;
        int lastLevelComplete = SEngine.Instance.GetLastLevelCompleted();

        switch (this.modeController.modo)
        {
            case ModeController.MODO_HISTORIA:
                // Story mode halves the area by integer division and takes the level from
                // HistoryManager instead.
                multipleWorldLevel = multipleWorldLevel / 2;
                lastLevelComplete = FindObjectOfType<HistoryManager>().GetCurrentHistoryLevel();
                break;
            default:
                break;
        }
        currentDifficultyLevel = multipleWorldLevel + lastLevelComplete;
        // Example outside story mode: area 3 and last level 2 give areaAux 4 and level 5; minus 3
        // is 2, and times multiplier 0.6 it rounds to 1.
        if (areaAux <= 15 && currentDifficultyLevel >= 3)
        {
            currentDifficultyLevel = currentDifficultyLevel - 3;
        }
        if(areaAux <= 20)
        {
            currentDifficultyLevel = Mathf.RoundToInt(currentDifficultyLevel * GetStartEasyMultipler());
        }
        return currentDifficultyLevel;
    }

    public float GetStartEasyMultipler()
    {
        int areaAux = this.areaController.area;
        int lastLevelComplete =  SEngine.Instance.GetLastLevelCompleted();
        int startIndex = (areaAux - 1) + lastLevelComplete;

        float startDifficultAPP = 1;

        // Rises by 0.025 for each step of area plus level and reaches the cap at startIndex 20.
        startDifficultAPP = 0.5f + 0.025f * startIndex;
        if (startDifficultAPP > 1)
        {
            startDifficultAPP = 1;
        }

        return startDifficultAPP;
    }
}
