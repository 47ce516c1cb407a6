/*
 * Special attack that drives a Julk character. Start adds the upgraded model under it, and
 * Inicializar passes on the level. IniciarAnimacion shows the character and plays the timeline
 * that sets the attack duration. Each input position becomes its target, and TimeOut tells it to
 * leave.
 */
using UnityEngine;
using UnityEngine.Playables;

public class SAJulkController : SATemplateController
{

    public Julk julk;
    public PlayableDirector playableDirector;


    void Start()
    {

        SAGraphicUpgrade graphicUpgrade = FindObjectOfType<SAGraphicUpgrade>();
        
        GameObject julkModel = graphicUpgrade.GetJulk();
        Instantiate(julkModel, julk.transform);
      
    }

    public override void Inicializar(int nivel)
    {
        base.Inicializar(nivel);
        this.nivel = nivel;
        julk.SetLevel(nivel);
    }

    public override float GetDuration()
    {
        return (float)playableDirector.duration;
    }

    public override PlayableDirector IniciarAnimacion()
    {
        julk.gameObject.SetActive(true);
        playableDirector.Play();
        specialAtkUpgrade.SetAttackText("yulk");
        playerController.ActivarNavesFueraSA();
        return playableDirector;
    }


    public override void ActivacionSA()
    {
        base.ActivacionSA();
    }

    public override void TimeOut()
    {
        julk.GoOut();
    }

    /// <summary>
    /// Unlike the other controllers, this hides nothing. The character is only sent off through
    /// GoOut in TimeOut.
    /// </summary>
    public override void DesactivacionSA()
    {
    }

    public override void RecibirImput(Vector3 posicion)
    {
        base.RecibirImput(posicion);
        julk.SetTarget(posicion);
    }
}
