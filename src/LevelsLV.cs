/*
 * Shows the ten level buttons for one planet. Actualizar works out the level numbers and then
 * calls RefreshDisplay. That clears the panel and creates one pooled button per level, each bound
 * to a Level built with the last completed level.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelsLV : MonoBehaviour {

    public Transform contentPanel;
    public SimpleObjectPool buttonObjectPool;

    private int[] levels;

    public void Actualizar(int posicionPlaneta)
    {
        // Planet positions start at 1: position 3 gives inicio 20, final 30 and levels 21 through
        // 30.
        int inicio = (posicionPlaneta - 1) * 10;
        int final = inicio + 10;

        levels = new int[10];

        int j = 0;

        for (int i = inicio; i < final; i++)
        {
            levels[j] = i + 1;
            j++;
        }

        RefreshDisplay();
    }

    public void RefreshDisplay()
    {
        RemoveButtons();
        AddButtons();
    }

    private void RemoveButtons()
    {
        // Destroy is deferred, so childCount and the child indices stay fixed during the loop.
        for (int i = 0; i < contentPanel.transform.childCount; i++)
        {
            GameObject oldButton = contentPanel.transform.GetChild(i).gameObject;
            DestroyObject(oldButton);
        }
    }

    private void AddButtons()
    {

        // Chequeamos que exista levels.
        if (levels != null)
        {
            // Read once per refresh and shared by all ten Level objects.
            int lastLevelCompleted = SEngine.Instance.GetLastLevelCompleted();

            for (int i = 0; i < levels.Length; i++)
            {
                Level level = new Level(levels[i], lastLevelCompleted);

                GameObject newButton = buttonObjectPool.GetObject();
                newButton.transform.SetParent(contentPanel, false);

                // Searches the button and its children, so the adapter may sit on a nested object.
                LevelAdapter buttonLevelsAdapter = newButton.GetComponentInChildren<LevelAdapter>();
                buttonLevelsAdapter.SetContent(level);

            }
        }
    }
}
