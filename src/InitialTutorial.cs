/*
 * Starts the intro timeline once privacy consent exists: at once if no consent dialog is assigned
 * or it reports acceptance, otherwise when its accepted event fires. CargarTutorial stores the
 * tutorial progress key, resets the saved ship positions, saves data, selects the tutorial mode
 * and loads the game scene asynchronously. SaltarTodosTutorialeS instead writes 4 to the same key
 * and loads the menu synchronously.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Playables;
using CloudOnce;
using CloudOnce.Internal;

public class InitialTutorial : MonoBehaviour
{
    CloudPrefs.CloudString shipsPositions;
    public PlayableDirector initialTimeline;
    public DialogGDPR dialogGDPR;
    bool alreadyLoading;

    void Start()
    {
        if (dialogGDPR != null)
        {
            if (dialogGDPR.HanAceptadoPoliticaPrivacidad())
            {
                IniiarApp();
            }
            else
            {
                dialogGDPR.OnGDPRAccepted += IniiarApp;
            }
        }
        else
        {
            IniiarApp();
        }
    }

    public void IniiarApp()
    {
        initialTimeline.Play();
    }

    public void Upgradear()
    {
    }

    [ContextMenu("Saltar tutorial")]
    public void CargarTutorial()
    {
        if(!alreadyLoading){
            PlayerPrefs.SetInt("tutorialEcho", 1);
            PlayerPrefs.Save();
            UpgradeEngine.Instance.SetTutorial(true);
            shipsPositions = new CloudPrefs.CloudString("PosicionNaves", PersistenceType.Latest, "0|-1|-1|-1|-1", "0|-1|-1|-1|-1");
            shipsPositions.Value = "0|-1|-1|-1|-1";
            DataManager.SaveToDisk();
            PlayerPrefs.SetInt("CurrentModeSelected", ModeController.MODO_TUTORIAL);
            PlayerPrefs.Save();

            SceneManager.LoadSceneAsync("Game");
            // Set after the load starts, so further calls while the scene is loading do nothing.
            alreadyLoading=true;    
        }
        
    }

    [ContextMenu("Quitar TOdos tutoriales")]
    public void SaltarTodosTutorialeS()
    {
        PlayerPrefs.SetInt("tutorialEcho", 4);

        PlayerPrefs.Save();
        SceneManager.LoadScene("Menu");
    }
}
