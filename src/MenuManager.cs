/*
 * Runs the main menu scene. On Awake it reads the saved tutorial stage and may leave for a
 * tutorial scene or start the menu tutorial. Start fills in the level, area and money labels and
 * honours a static request to open the hangar straight away. The play methods save the chosen mode
 * in PlayerPrefs and load the Game scene after a one-second real-time delay, and a one-way flag
 * stops a second start.
 */
using System.Collections;
using CloudOnce;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour{

    /// <summary>
    /// Static, so it survives scene loads: 0 makes the next GoToMenu open the hangar directly, and
    /// GoToMenu resets it to -1 so it applies only once.
    /// </summary>
    public static int goToMenu = -1;

    public NavigationManager navigationManager;
    public ToastManager toastManager;

    public RectTransform levelsLVHistoryMode;

    public float levelsLVScaleSpeed = 5f;

    public GameObject mainMenuGO;
    public GameObject[] hangarObjectsToActivate;

    public Text levelText;
    public Text areaText;
    public Text dineroText;

    CloudPrefs.CloudString shipsPositions;

    private bool alreadyPlaying;

    void Awake(){
        // Tutorial progress: 0 plays the opening tutorial scene, 1 loads the tutorial game, 2 runs
        // the main-menu tutorial, and other values, such as the 3 written when that tutorial ends,
        // start none.
        int tutorialEnd = PlayerPrefs.GetInt("tutorialEcho", 0);

        if(tutorialEnd == 0){
            SceneManager.LoadScene("InitialTutorial");
        }
        else if (tutorialEnd == 1){
            CargarTutorial();
        }
        else if(tutorialEnd == 2){
            FindObjectOfType<MainUIStorytTellerManager>().StartMainUITutorial();
        }
    }

    void Start()
    {
       ActualizarDatos();
		// Caps the menu at 30 frames per second.
		Application.targetFrameRate = 30;
		GoToMenu();
    }

    public void ActualizarDatos()
    {
        Debug.Log("Funciona");
        Debug.Log(" nivel " + SEngine.Instance.GetLevel().ToString());
        Debug.Log(" area " + SEngine.Instance.GetArea().ToString());
        Debug.Log(" dinero " + SEngine.Instance.GetDinero().ToString());


        if (levelText != null)
        {
            Debug.Log(" El Level text no es nulo, no deberia de petar ");
            levelText.text = SEngine.Instance.GetLevel().ToString();
        }
        else
        {
            Debug.Log(" el texto es nulo ");
        }
        

        if (areaText != null)
        {
            areaText.text = "AREA " + SEngine.Instance.GetArea().ToString();

        }
        if (dineroText != null)
        {
            dineroText.text = SEngine.Instance.GetDinero().ToString() + "$";
        }
    }

    public void MostrarToast(string texto)
    {
        toastManager.MostrarToast(texto);
    }

    public void CargarTutorial()
    {
        // Turns tutorial mode on, resets the ship slots to ship 0 in the first slot only and saves
        // to disk before loading the game scene.
        UpgradeEngine.Instance.SetTutorial(true);

        shipsPositions = new CloudPrefs.CloudString("PosicionNaves", PersistenceType.Latest, "0|-1|-1|-1|-1", "0|-1|-1|-1|-1");
        shipsPositions.Value = "0|-1|-1|-1|-1";
        CloudOnce.Internal.DataManager.SaveToDisk();

        PlayerPrefs.SetInt("CurrentModeSelected", ModeController.MODO_TUTORIAL);
        PlayerPrefs.Save();
        SceneManager.LoadSceneAsync("Game");
    }

    public void GoToMenu()
    {
        switch (goToMenu)
        {
            case 0:
                mainMenuGO.SetActive(false);
				navigationManager.MainGoToHangar(false);
				foreach (GameObject item in hangarObjectsToActivate)
				{
					item.SetActive(true);
				}
                break;
        }
        goToMenu = -1;
    }

    public void PlayAreaMode()
    {
        // alreadyPlaying blocks a second start while the delayed scene load is pending.
        if (!alreadyPlaying)
        {
            PlayerPrefs.SetInt("CurrentModeSelected", ModeController.MODO_NEWAREAS);
            PlayerPrefs.Save();

            Play();
        }
    }

    public void PlayHistoryMode(int level)
    {
        if (!alreadyPlaying)
        {
            PlayerPrefs.SetInt("CurrentModeSelected", ModeController.MODO_HISTORIA);
            PlayerPrefs.SetInt("CurrentLevelToPlay", level);
            PlayerPrefs.Save();

            // The level list shrinks during the WaitUntilPlay delay; at a speed of 5 it reaches 0
            // in about 0.2 seconds, well inside the 1-second wait.
            StartCoroutine(HistoryStart());

            Play();
        }
    }

    private void Play()
    {
        if (!alreadyPlaying)
        {
            StartCoroutine(WaitUntilPlay());
            // The flag is never reset, so this menu can start play only once.
            alreadyPlaying = true;
        }
    }

    IEnumerator HistoryStart()
    {
        bool salir = false;
        float currentScale = 1f;

       
        while (!salir)
        {
            currentScale -= levelsLVScaleSpeed * Time.deltaTime;

            levelsLVHistoryMode.localScale = currentScale * Vector3.one;
            
            if (currentScale <= 0f)
            {
                salir = true;
            }
            yield return null;
        }
    }

    IEnumerator WaitUntilPlay()
    {
        // Real-time wait, so it still ends when Time.timeScale is 0.
        yield return new WaitForSecondsRealtime(1f);

        SceneManager.LoadSceneAsync("Game");
    }
}
