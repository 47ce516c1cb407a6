/*
 * Reads the saved mode in Awake, instantiates the matching mode prefab and keeps the mode in modo
 * for other components.
 */
using UnityEngine;

public class ModeController : MonoBehaviour
{
    public const int MODO_NEWAREAS = -1;
    public const int MODO_TUTORIAL = 0;
    public const int MODO_HISTORIA = 1;

    public GameObject tutorialGameObject;
    public GameObject historyGameObject;
    public GameObject newAreasGameObject;
    [HideInInspector]
    public int modo = MODO_NEWAREAS;

    void Awake()
    {
        // A missing key means new-areas mode; a value matching none of the three cases
        // instantiates nothing.
        modo = PlayerPrefs.GetInt("CurrentModeSelected", MODO_NEWAREAS);
        switch (modo)
        {
            case MODO_TUTORIAL:
                Instantiate(tutorialGameObject);
                break;
            case MODO_NEWAREAS:
                Instantiate(newAreasGameObject);
                break;
            case MODO_HISTORIA:
                Instantiate(historyGameObject);
                break;
        }
    }
}
