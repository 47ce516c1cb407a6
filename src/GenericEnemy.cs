/*
 * Base data and behaviour for enemies: contact damage, score and experience rewards, a freeze flag
 * set by CongelarEnemigo and cleared only in Start, and level scaling. Die is guarded by
 * alreadyDead, so its base death logic and the experience grant run once per instance.
 * gameController must be assigned before any player collision or death, since both go through it.
 */
using UnityEngine;

public class GenericEnemy : LivingEntity
{
    [HideInInspector]
    public int enemyLevel;

    public float hitDamage = 2;
    public int scoreAtDeath = 5;
    public int expAtDeath = 5;
    protected int tipo = -1;


    protected bool congelado = false;

    protected Animator animator;
    [HideInInspector]
    public GameController gameController;
    private bool alreadyDead;

    protected virtual void Start()
    {
        congelado = false;
        this.animator = GetComponent<Animator>();
    }

    private void Update()
    {

    }

    public void CongelarEnemigo()
    {
        congelado = true;
    }

    public virtual void ColisionJugador()
    {
        gameController.playerController.AplicarDaño(hitDamage);
    }

    public virtual void SetEnemyLevel(int level)
    {
        // For level 3, AumentarHp receives 6 and the default hitDamage of 2 becomes 5.
        this.AumentarHp(level * 2);
        this.hitDamage += level;
    }

    public override void Die()
    {
        if (!alreadyDead)
        {
            this.alreadyDead = true;
            base.Die();
            gameController.DarExperienciaPorEnemigoMuerto(expAtDeath);
        }
    }
}
