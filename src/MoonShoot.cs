/*
 * A projectile that passes through targets. Each new object with the compared tag gets one impact
 * effect and one damage hit, and then the projectile shrinks. It is destroyed after the number of
 * hits set by SetHitTimes. SetHitTimes must be called before Start, because Start divides the
 * scale by that count.
 */
using System.Collections.Generic;
using UnityEngine;

public class MoonShoot : BaseProjectile
{
    private int timesUntilDestroy;
    private float scaleToRemove;
    /// <summary>
    /// Holds the objects already hit, so touching the same target again does not count as another
    /// hit.
    /// </summary>
    private List<GameObject> collidersToIgnore = new List<GameObject>();

    protected override void Start()
    {
        base.Start();
        // An x scale of 3 with 3 hits removes 1 per hit, so the scale goes 3, 2, 1 and the third
        // hit destroys the projectile.
        scaleToRemove = gameObject.transform.localScale.x / timesUntilDestroy;
    }

    public void SetHitTimes(int hitTimes)
    {
        timesUntilDestroy = hitTimes;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == tagAComparar)
        {
            Hitted(other);
        }
    }

    protected override void Hitted(Collider other)
    {
        if (!collidersToIgnore.Contains(other.gameObject))
        {
            collidersToIgnore.Add(other.gameObject);
            GameObject explosion = Instantiate(impactFX, other.transform.position, impactFX.transform.rotation);
            explosion.transform.localScale = explosion.transform.localScale * 2;
            HitDamage(other);
            if(gameAudio != null)
            {
                gameAudio.PlayAllyGunImpact();
            }
            timesUntilDestroy--;
            if(timesUntilDestroy <= 0)
            {
                Destruir();
            }
            else
            {
                // The same amount is taken off every axis, based only on the x scale.
                gameObject.transform.localScale = gameObject.transform.localScale - Vector3.one * scaleToRemove;
            }
            

            

        }
        
    }
    public override void Destruir()
    {
        Destroy(gameObject);
    }
}
