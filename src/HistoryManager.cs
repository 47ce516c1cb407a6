/*
 * Drives a level's story mode by running scripted dialogue at four moments of play: scene start,
 * end of the intro animation, before the boss and after the boss. Each moment disables the
 * player's weapons and makes them immune, records which moment is running, and shows story steps
 * from the level's HistoryPart. Clicks on the StoryTeller advance through the steps. When no step
 * is left, the dialogue is hidden, that moment's follow-up action runs, and the player's state is
 * restored. Winning plays a final ship animation before the game ends, and the end handler saves
 * the score, stars and level progress.
 */
using UnityEngine;

public class HistoryManager : MonoBehaviour {
	
	public GameObject storyTellerGO;

	private ScoreController scoreController;
	private BossController bossController;
	private PlayerController playerController;
	private StoryTeller storyTeller;

	private GameplayFXUpgrade gameplayFXUpgrade;

	[SerializeField]
	public enum WhenHistory {
		PreStart,
		InitialAnimationEnd,
		BeforeBoss, // Necesario
		AfterBoss
	}

	private GameController gameController;

	private HistoryPart historyPart;

	private Level currentLevel;
	private bool gameWinned;

	private float nextTimeToGoNextStep = 0f;

	/// <summary>
	/// Moment whose steps are being shown; clicks use it to resume at the same point.
	/// </summary>
	private WhenHistory whenHistoryAResumir;

	private bool firstTimeAppearOnScreen = true;

	private void Awake () {
		gameController = FindObjectOfType<GameController>();
		scoreController = FindObjectOfType<ScoreController>();
		bossController = FindObjectOfType<BossController>();
		playerController = FindObjectOfType<PlayerController>();
		gameplayFXUpgrade = FindObjectOfType<GameplayFXUpgrade>();

		GameObject uiCanvas = GameObject.FindGameObjectWithTag("UICanvas");
		var pauseParent = uiCanvas.transform.Find("Pause");
		// This local hides the prefab field of the same name; the copy is parented to the UI
		// canvas.
		var storyTellerGO = Instantiate(this.storyTellerGO, uiCanvas.transform);
		storyTeller = storyTellerGO.GetComponent<StoryTeller>();
		// Later siblings draw on top in Unity UI, so the pause menu stays above the story panel.
		pauseParent.SetAsLastSibling();

		// Defaults to level 1 when no level was stored.
		currentLevel = new Level(PlayerPrefs.GetInt("CurrentLevelToPlay", 1));

		gameWinned = false;
		gameController.PonerLevelActual(currentLevel.level);

		storyTeller.OnListenerClicked += ClickToNextStep;
		gameController.OnGameEnded += AcabarJuego;
		gameController.OnInitialAnimationEnd += OnInitialAnimationEnd;

		bossController.OnBeforeBoss += OnBeforeBoss;
		bossController.OnAfterBoss += OnAfterBoss;
		bossController.OnBossDeath += BossMuerto;

		// Null when no asset exists for this level; then every moment skips straight to its
		// follow-up action.
		historyPart = Resources.Load<HistoryPart>("Data/HistoryParts/" + currentLevel.level);

		// Automatic boss spawning is turned off; the BeforeBoss branch of CheckNextStep calls
		// NuevoBoss after its steps.
		bossController.SetBossSpawnAutomatic(false);
		bossController.SetBossBroadcastAutomatic(false);
		if (historyPart != null) {
			bossController.SetBoss(historyPart.bossForLevel);
			historyPart.Restart();
		}
	}

	private void Start () {
		OnPreStart();
	}

	public void OnPreStart () {
		BeforeCheckHistoryAtStep(WhenHistory.PreStart);
	}

	public void OnInitialAnimationEnd () {
		BeforeCheckHistoryAtStep(WhenHistory.InitialAnimationEnd);
	}

	public void OnBeforeBoss () {
		BeforeCheckHistoryAtStep(WhenHistory.BeforeBoss);
	}

	public void OnAfterBoss () {
		BeforeCheckHistoryAtStep(WhenHistory.AfterBoss);
	}

	private void BeforeCheckHistoryAtStep (WhenHistory whenHistory) {
		gameplayFXUpgrade.QuitarEfectoUltiamteCargado();
		// Re-arms the one-second click delay for this moment's first step.
		firstTimeAppearOnScreen = true;
		playerController.SetInmune(true);
		playerController.DesactivarArmas();
		whenHistoryAResumir = whenHistory;
		CheckNextStep();
	}

	private void AfterCheckHistoryAtStep (WhenHistory whenHistory) {
		// Weapons stay off during PreStart and AfterBoss.
		if (whenHistory != WhenHistory.PreStart && whenHistory != WhenHistory.AfterBoss) {
			playerController.ActivarArmas();
		}
		gameplayFXUpgrade.PonerEfectoUltimateCargado();

		// Aqui tiene que hacer todo lo que tiene que hacer en otro momento.
		if (whenHistory != WhenHistory.AfterBoss) {
			playerController.SetInmune(false);
		}
	}

	private void ClickToNextStep () {
		// Clicks earlier than one second after a moment's first step is shown are ignored.
		if (Time.timeSinceLevelLoad >= nextTimeToGoNextStep) {
			CheckNextStep();
		}
	}

	private void CheckNextStep () {
		bool comprobadoStep = ComprobarStep(whenHistoryAResumir);
		// False means this moment has no step left, so the dialogue closes and play resumes.
		if (!comprobadoStep) {
			storyTeller.SetActive(false);
			switch (whenHistoryAResumir) {
				case WhenHistory.PreStart:
					gameController.EmpezarAnimacionJuego();
				break;
				case WhenHistory.InitialAnimationEnd:
					AnimacionInicialAcabada();
				break;
				case WhenHistory.BeforeBoss:
					bossController.NuevoBoss();
				break;
				case WhenHistory.AfterBoss:
					BossMuerto();
				break;
			}
			AfterCheckHistoryAtStep(whenHistoryAResumir);
		}
	}

	public bool ComprobarStep (WhenHistory actual) {
		bool comprobado = false;
		if (historyPart != null && historyPart.IsOnCurrentStage(actual)) {
			if (firstTimeAppearOnScreen) {
				// The delay is set only once per moment. For example, if the first step appears at
				// 10.0s, clicks before 11.0s do nothing, and later steps advance on any click.
				nextTimeToGoNextStep = Time.timeSinceLevelLoad + 1f;
				firstTimeAppearOnScreen = false;
			}
			Step step = historyPart.GetCurrentStep();
			storyTeller.MostrarPersonaje(step.character, step.texto );
			comprobado = true;
			// Marked complete as soon as it is shown, so the next click asks for the following
			// step.
			historyPart.StepCompleted();
		}
		return comprobado;
	}

	private void BossMuerto () {
		gameWinned = true;
		scoreController.SetGameWinned(gameWinned);
		StartCoroutine(RealizarAnimacionFinal());
	}

	public int GetCurrentHistoryLevel () {
		return currentLevel.level;
	}

	private void AnimacionInicialAcabada () {
		gameController.EmpezarJuego();
	}

	private void AcabarJuego () {
		//Poner puntuaciones HISTORIA
		scoreController.PonerPuntuacionesHistoryLevel();
		scoreController.ShowHistoryScoreGO();

		float totalPuntuacion = scoreController.GetTotalScore();
		// The float total is cast to long for the leaderboard, which drops any fraction.
		LeaderboardController.SendMaxScoreInStoryMode ((long) totalPuntuacion);

		if (gameWinned) {
			int estrellas = scoreController.GetHistoryStarsReceived();
			currentLevel.SetStars(estrellas);
			// Progress is saved only when this level is beyond the last one completed, so
			// replaying an earlier level keeps the record.
			if (SEngine.Instance.GetLastLevelCompleted() < currentLevel.level) {
				LeaderboardController.SetMaxStoryLevelReached(currentLevel.level);
				SEngine.Instance.SetLastHistoryLevel(currentLevel.level);
            }
		}
	}

	private System.Collections.IEnumerator RealizarAnimacionFinal () {
		playerController.AumentarVelocidadNaves(20);
		playerController.DesactivarArmas();
		playerController.shipsCanMove = false;
		playerController.MoverNavesAlOrigen();
		// The ships get 2s to return, then 0.25s before the sound and 2.5s more, so the game ends
		// 4.75s after this starts.
		yield return new WaitForSeconds(2);
		playerController.ForzarMoverNavesAlPunto(new Vector3(0,0,60));
		yield return new WaitForSeconds(0.25f);
		FindObjectOfType<GameAudio>().PlayGolpeGamara();
		yield return new WaitForSeconds(2.5f);
		gameController.AcabarJuego();
	}
}
