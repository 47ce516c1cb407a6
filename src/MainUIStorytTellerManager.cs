/*
 * Runs the main-menu tutorial as a series of storyteller messages, one step per listener click.
 * Some steps pull a menu button above a dark overlay to highlight it, and the next step puts that
 * button back. The final step records the tutorial as done in PlayerPrefs, hides the overlay and
 * starts the Google Play sign-in.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainUIStorytTellerManager : MonoBehaviour{

    /// <summary>
    /// Story id that Click routes on; Start sets currentStory to this value, so every listener
    /// click advances the tutorial.
    /// </summary>
    public const int TUTORIAL = 0;
    
    public GameObject resaltarGO;

    public GameObject playBtnGO;
    public GameObject upgradesBtnGO;
    public GameObject hangarBtnGO;

    public GameObject canvasGO;
    public StoryTeller storyTeller;

    /// <summary>
    /// Index of the next step to show; it increases after every call, and only steps 0 to 5 have
    /// content.
    /// </summary>
    int tutorialStep;
    /// <summary>
    /// Original parent of the most recently highlighted button; it holds only one button at a time.
    /// </summary>
    Transform lastParent;
    int currentStory = -1;

    void Start(){
        storyTeller.OnListenerClicked += Click;
        currentStory = 0;
    }

    void Update(){
    }

    public void Click()
    {
        switch (currentStory)
        {
            case TUTORIAL:
                TutorialNextStep();
                break;
        }
    }

    public void StartMainUITutorial()
    {
        TutorialNextStep();
    }

    public void TutorialNextStep()
    {
        storyTeller.SetActive(true);
        switch (tutorialStep)
        {
            case 0:
                storyTeller.SetCharacter(StoryTeller.PHONE);
                storyTeller.SetText("Welcome to Upgrade the game 3! I am your device and I will help you... again!");
                break;
            case 1:
                storyTeller.SetCharacter(StoryTeller.PHONE);
                storyTeller.SetText("We need to upgrade everything! I will give you a quick tour");
                break;
            case 2:
                Resaltar(upgradesBtnGO);

                storyTeller.SetCharacter(StoryTeller.PHONE);
                storyTeller.SetText("There you can upgrade everything. All upgrades are divided into categories");
                break;
            case 3:
                // The previous button must go back to its parent before the next Resaltar call,
                // because that call overwrites lastParent.
                upgradesBtnGO.transform.SetParent(lastParent, false);

                Resaltar(hangarBtnGO);

                storyTeller.SetCharacter(StoryTeller.PHONE);
                storyTeller.SetText("Here you can improve and change your ships and the special attacks!");
                break;
            case 4:
                hangarBtnGO.transform.SetParent(lastParent, false);
                Resaltar(playBtnGO);

                storyTeller.SetCharacter(StoryTeller.PHONE);
                storyTeller.SetText("Explore new areas, get upgrade points, find $ to improve your ships and special attacks. We will save the world once more!");

                break;
            case 5:
                playBtnGO.transform.SetParent(lastParent, false);
                // A value of 3 marks the tutorial as finished, so MenuManager's Awake starts none
                // of its tutorial branches.
                PlayerPrefs.SetInt("tutorialEcho", 3);
                PlayerPrefs.Save();
                storyTeller.SetActive(false);
                resaltarGO.SetActive(false);

                FindObjectOfType<AndroidManager>().SignInGooglePlayServices();
                break;
        }
        tutorialStep++;
    }

    public void Resaltar(GameObject go)
    {
        // Moving the button under canvasGO draws it above the resaltarGO overlay, and making the
        // storyteller the last sibling keeps it on top, since later UI siblings draw over earlier
        // ones.
        lastParent = go.transform.parent;
        go.transform.SetParent(canvasGO.transform,false);
        storyTeller.transform.SetAsLastSibling();
        resaltarGO.SetActive(true);
    }
}
