/*
 * Base for bosses: after GenericEnemy.Start it finds the BossController and sets hitDamage to
 * 99999. Die reports the death to BossController and triples the scale of the death effect.
 */
using UnityEngine;

public class Boss : GenericEnemy
{
    public string nombre;

    protected BossController bossController;

    protected override void Start()
    {
        base.Start();
        bossController = FindObjectOfType<BossController>();
        hitDamage = 99999;
    }

    // Si colisiona con player muere.
    public override void ColisionJugador()
    {
        base.ColisionJugador();
    }

    public override void Die()
    {
        base.Die();
        bossController.BossMuerto();

        deadFxInstanciado.transform.localScale = Vector3.one * 3;
    }
}
