using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Gameplay tutorial (mode 0). After the intro each step is a story line, moved on by a tap, or a
/// fight: a round of invaders, then the boss. At the end it sends the player to the menu tour.
/// </summary>
public class TutorialController : MonoBehaviour {

    public StoryTeller storyTeller;

    private GameController gameController;
    private EnemyController enemyController;
    private int paso;

    void Awake()
    {
        gameController = FindObjectOfType<GameController>();
        enemyController = FindObjectOfType<EnemyController>();
        BossController bossController = FindObjectOfType<BossController>();

        storyTeller.OnListenerClicked += NextStep;
        gameController.OnInitialAnimationEnd += AnimacionInicialAcabada;
        bossController.OnBossDeath += NextStep;
        bossController.SetBoss(BossController.BossType.BIG_BOSS);
        // The boss comes with the steps, not with the area advance.
        FindObjectOfType<AdvanceController>().SetSpawnBoss(false);
        // No button leaves the end panel in mode 0, so the fleet must not be lost.
        FindObjectOfType<PlayerController>().SetInmune(true);
        // A tutorial left halfway goes on from its last step; OptionManager's replay sets it to 0.
        paso = PlayerPrefs.GetInt("PasoTutorialReal", 0);
    }

    void Start()
    {
        gameController.EmpezarAnimacionJuego();
    }

    void Update()
    {
        if (paso == 2 && enemyController.IsTutorialRoundGeneratedAndEnemiesDead())
        {
            NextStep();
        }
    }

    private void AnimacionInicialAcabada()
    {
        gameController.EmpezarJuego();
        // Only the tutorial's own rounds spawn.
        enemyController.SetSpawnEnemies(false);
        MostrarPaso();
    }

    public void NextStep()
    {
        paso++;
        MostrarPaso();
    }

    private void MostrarPaso()
    {
        PlayerPrefs.SetInt("PasoTutorialReal", paso);
        PlayerPrefs.Save();
        switch (paso)
        {
            case 0:
                storyTeller.MostrarPersonaje(StoryTeller.Character.PHONE, "Tap where you want your fleet to go. Your ships shoot by themselves.");
                break;
            case 1:
                storyTeller.MostrarPersonaje(StoryTeller.Character.PHONE, "Enemies ahead! Destroy them all.");
                break;
            case 2:
                storyTeller.SetActive(false);
                enemyController.SpawnearInvaders();
                break;
            case 3:
                storyTeller.MostrarPersonaje(StoryTeller.Character.PHONE, "Well done! Their boss is coming, get ready.");
                break;
            case 4:
                storyTeller.SetActive(false);
                enemyController.TutorialLlamarBoss();
                break;
            case 5:
                storyTeller.MostrarPersonaje(StoryTeller.Character.PHONE, "The boss is down! Back to the base, we have a lot to upgrade.");
                break;
            case 6:
                // 2 starts the menu tour.
                PlayerPrefs.SetInt("tutorialEcho", 2);
                PlayerPrefs.Save();
                UpgradeEngine.Instance.SetTutorial(false);
                SceneManager.LoadScene("Menu");
                break;
        }
    }
}
