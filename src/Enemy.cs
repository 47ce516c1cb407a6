using UnityEngine;

/// <summary>
/// Adds removal once the enemy leaves past z -25, and an OnDissapear notice sent before destroy.
/// </summary>
public class Enemy : GenericEnemy
{
    public event System.Action<Enemy> OnDissapear;

    protected override void Start()
    {
        base.Start();
    }

    protected virtual void Update()
    {
        this.CheckDissapear();
    }

    public virtual void CheckDissapear()
    {
        if (this.transform.position.z <= -25)
        {
            this.Dissapear();
        }
    }

    public virtual void SetEasyMode(float percent)
    {
        SetPercentHP(percent);
    }

    public virtual void Dissapear()
    {
        //envio eventos antes de morir para que no se haga figo
        if (OnDissapear != null)
        {
            OnDissapear(this);
        }
        this.isDead = true;
        Destroy(gameObject);

    }

    public override void Die()
    {
        // A second Die in the same frame (ColisionJugador) must not record the kill again.
        if (isDead)
        {
            return;
        }
        base.Die();
        // The kill is reported by tipo, which is -1 unless a subclass sets it.
        gameController.EnemigoMuerto(tipo);
    }

    public override void ColisionJugador()
    {
        base.ColisionJugador();
        // Touching the player hurts the player and also kills this enemy.
        this.Die();
    }

}
