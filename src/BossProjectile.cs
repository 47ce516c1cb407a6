/*
 * A projectile variant that only reacts to objects tagged Player. It applies its damage through
 * the scene's PlayerController instead of the hit collider and always destroys itself rather than
 * returning to a pool.
 */
using UnityEngine;

public class BossProjectile : BaseProjectile
{

    protected override void Start()
    {
        base.Start();
        tagAComparar = "Player";
    }


    protected override void Hitted(Collider other)
    {
        FindObjectOfType<PlayerController>().AplicarDaño(damage);
        Instantiate(impactFX, transform.position, impactFX.transform.rotation);

        Destruir();
    }
    public override void Destruir()
    {
        Destroy(gameObject);
    }

}
