/*
 * Base class for special attack controllers, with no-op or null default steps that subclasses
 * override. Inicializar reads from PlayerPrefs whether this attack type has been played before. On
 * the first play, ActivacionSA pauses time and shows the tutorial under the scene's "Canvas".
 * QuitTutorial then resumes time, removes the tutorial and records the type as seen.
 */
using UnityEngine;
using UnityEngine.Playables;

public class SATemplateController : MonoBehaviour
{

    public SpecialAttackController.PowerUpType tipo;
    public PlayerController playerController;
    public float msDuracion = 12000;
    public SpecialAttackUIUpgrade specialAtkUpgrade;
    public GameObject tutorialGO;
    private GameObject tutoUI;

    protected int nivel;
    private bool isFirstTimeSA;

    public virtual void Inicializar(int level)
    {
        // The key includes the type name, so each attack type shows its tutorial once, separately
        // from the others.
        isFirstTimeSA = PlayerPrefs.GetInt("IsFirstTimeThisSaPlay" + tipo.ToString(), 0) == 0;
    }

    public virtual float GetDuration()
    {
        return 0;
    }

    public virtual PlayableDirector IniciarAnimacion()
    {
        return null;
    }

    public virtual void ActivacionSA()
    {
        if (isFirstTimeSA)
        {
            IniciarTutorial();
        }
    }

    public virtual void TimeOut()
    {

    }

    public virtual void DesactivacionSA()
    {

    }

    public virtual void RecibirImput(Vector3 posicion)
    {

    }

    public virtual void QuitTutorial()
    {
        Time.timeScale = 1;
        isFirstTimeSA = false;
        Destroy(tutoUI);
        PlayerPrefs.SetInt("IsFirstTimeThisSaPlay" + tipo.ToString(), 1);
        PlayerPrefs.Save();
    }

    private void IniciarTutorial()
    {
        // A time scale of 0 freezes time-based gameplay until QuitTutorial sets it back to 1.
        Time.timeScale = 0;
        GameObject canvasGO = GameObject.Find("Canvas");
        tutoUI = Instantiate(tutorialGO, canvasGO.transform);
    }
}
