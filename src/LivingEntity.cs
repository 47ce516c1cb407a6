using System;
using UnityEngine;

public class LivingEntity : MonoBehaviour, IDamageble
{
    public event System.Action<GameObject> OnDeath;     // Evento de que un enemigo ha muerto
    public event System.Action<float> OnDamageTakenWithDamage;
    public event System.Action OnDamageTaken;

    [HideInInspector]
    public GameObject deadFX;
    public float startingHealth;
    [HideInInspector]
    public bool isDead;
    [HideInInspector]
    public float health;
    protected GameObject deadFxInstanciado;

    /// <summary>
    /// Awake starts health full. Later calls to SetPercentHP or AumentarHp change both values
    /// together.
    /// </summary>
    protected virtual void Awake()
    {
        health = startingHealth;
        isDead = false;
    }

    [ContextMenu("Autodestruirse")]
    public virtual void Die()
    {
        // OnDeath fires before isDead is set and before destruction, so listeners still see the
        // live object.
        if (OnDeath != null)
        {
            OnDeath(gameObject);

        }

        isDead = true;
        // deadFX is hidden in the inspector but must be assigned before Die runs.
        deadFxInstanciado = Instantiate(deadFX, transform.position, deadFX.transform.rotation);
        Destroy(gameObject);
    }


    //Esta funcion no es virtual porque no quiero hacer overide de ella, solo usarla en este caso
    public void SetPercentHP(float percent)
    {
        // For example, 100 with percent 1.5 becomes 150 and health refills. Each call multiplies
        // again.
        startingHealth *= percent;
        health = startingHealth;
    }
    //Esta función sirve para añadirle hp a los enemigos y al player
    public void AumentarHp(float hp)
    {
        health += hp;
        startingHealth += hp;
    }
    //Al recibir un disparo, recibe un dano.
    public virtual void OnTakeDamage(float damage)
    {
        // Damage counts only at z 33 or below. Anything farther away takes no damage.
        if (transform.position.z <= 33)
        {
            health -= damage; //Baja el HP

            // isDead makes Die run once, even if more damage arrives before destruction.
            if (health <= 0 && !isDead)
            {
                Die();
            }

            // The damage events still fire after the killing blow.
            if (OnDamageTaken != null)
            {
                OnDamageTaken();
            }
            if (OnDamageTakenWithDamage != null)
            {
                OnDamageTakenWithDamage(damage);
            }
        }
    }


}
