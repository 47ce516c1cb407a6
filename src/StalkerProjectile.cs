/*
 * Enemy projectile that hits objects tagged "Player". SetTarget points it at a position. On a hit
 * it damages the player through the scene's PlayerController, spawns its impact effect and
 * destroys itself.
 */
using UnityEngine;

public class StalkerProjectile : BaseProjectile {
    

    protected override void Start()
    {
        base.Start();
        tagAComparar = "Player";
    }

    public void SetTarget(Vector3 position)
    {
        transform.LookAt(position);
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
