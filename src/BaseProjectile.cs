/*
 * Moves a projectile along its local forward axis each frame and damages the first collider with
 * the matching tag that it enters. It then removes itself, either by returning the object to a
 * ComplexObjectPool when one was set or by destroying it. A timer started by Empezar removes it
 * after timeToDestroy seconds if nothing is hit. Subclasses change the tag to match, the hit
 * reaction and the removal path.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BaseProjectile : MonoBehaviour
{

    public GameObject impactFX;
    public float timeToDestroy = 4;
    public float speed = 1;
    [HideInInspector]
    public GameAudio gameAudio;
    protected int damage;
    private ComplexObjectPool cop;
    /// <summary>
    /// Keeps several trigger entries during one life from hitting more than once; only Empezar
    /// clears it, which lets a pooled object hit again after reuse.
    /// </summary>
    private bool alreadyHitted;
    protected string tagAComparar = "Enemy";
    protected virtual void Start()
    {
        Empezar();
    }
    protected virtual void Update()
    {
        float velocidad = speed * Time.deltaTime;
        transform.Translate(Vector3.forward * velocidad);
    }
    public void Empezar()
    {
        alreadyHitted = false;
        // The coroutine builds its wait from timeToDestroy as it stands when Empezar runs, so
        // setTimeToDestroy must come before this to change the current life.
        StartCoroutine(Destruirse());
    }
    public void SetComplexobjectPool(ComplexObjectPool pool)
    {
        cop = pool;
    }
    public void setVelocity(float velocity)
    {
        speed = velocity;
    }
    public void setDamage(int _damage)
    {
        damage = _damage;
    }

    public void setTimeToDestroy(float _timeToDestroy)
    {
        timeToDestroy = _timeToDestroy;
    }


    void OnTriggerEnter(Collider other)
    {
        if (other.tag == tagAComparar)
        {
            if (!alreadyHitted)
            {
                alreadyHitted = true;
                Hitted(other);
            }

        }
    }

    public virtual void Destruir()
    {
        if (cop != null)
        {
            cop.ReturnObject(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    protected virtual void Hitted(Collider other)
    {
        StopCoroutine("Destruirse");
        Instantiate(impactFX, transform.position, impactFX.transform.rotation);
        HitDamage(other);
        Destruir();
        if (gameAudio != null)
        {
            gameAudio.PlayAllyGunImpact();
        }
    }

    protected void HitDamage(Collider other)
    {
        IDamageble damageble = other.GetComponent<IDamageble>();
        if (damageble == null)
        {
            // Falls back to the parent chain so colliders on child objects of a damageable entity
            // still take the hit.
            damageble = other.GetComponentInParent<IDamageble>();
        }

        if (damageble != null)
        {
            // The integer damage is widened to the float that IDamageble.OnTakeDamage expects.
            float damageForUpgrades = damage;
            damageble.OnTakeDamage(damageForUpgrades);
        }
    }
    IEnumerator Destruirse()
    {
        yield return new WaitForSeconds(timeToDestroy);
        Destruir();
    }
}
