/*
 * Moves a ship toward a point chosen by MoveToPoint, sets the Animator integer "Direccion" to show
 * its travel direction, and tracks upgrade and power-up levels. MoveToPoint stores the destination
 * and raises moveShip. Update then steps the ship each frame toward the destination minus offSet,
 * and clears the flag once it arrives. IntentarAumentarPowerUpLevel caps power-ups at five and can
 * notify the scene's EnemyController. Awake caches the Weapon, Animator and EnemyController that
 * later calls use.
 */
using UnityEngine;

public class PlayerShip : MonoBehaviour
{
    private Vector3 destinationToMove;

    [HideInInspector]
    public Vector3 offSet = new Vector3(0, 0, 0);

    public float speed = 5;

    [HideInInspector]
    public AudioSource weaponAS;

    protected int powerUpLevel = 0;
    bool moveShip = false;
    bool choosePosition = false;

    protected int mejora1Level = 0;
    protected int mejora2Level = 0;
    protected int ultimateLevel = 0;

    protected int generalAttackLevel = 0;

    protected int extraDamage = 0;

    protected Animator animator;
    protected Weapon weapon;
    protected EnemyController enemyController;

    protected virtual void Awake()
    {
        weapon = GetComponentInChildren<Weapon>();
        animator = GetComponent<Animator>();
        powerUpLevel = 0;
        enemyController = FindObjectOfType<EnemyController>();
    }

    protected virtual void Start()
    {
        destinationToMove = this.transform.position;
    }

    protected virtual void Update()
    {
        if (moveShip)
        {
            // Within 6 units horizontally of destinationToMove (not the offset target), the
            // direction parameter resets to 0.
            if (Mathf.Abs(transform.position.x - destinationToMove.x) <= 6)
            {
                animator.SetInteger("Direccion", 0);
            }

            // Exact equality can end movement because MoveTowards lands exactly on the target once
            // the remaining distance is at most step.
            if (transform.position != destinationToMove - offSet)
            {
                float step = speed * Time.deltaTime;
                if (choosePosition)
                {
                    // In choose-position mode the step is fixed per frame and does not depend on
                    // frame time. For example, speed 5 moves 0.18 units per frame.
                    step = speed * 0.036f;
                }
                Vector3 position = Vector3.MoveTowards(this.transform.position, destinationToMove - offSet, step);
                transform.position = position;

            }
            else
            {
                moveShip = false;
            }
        }

    }

    public void ActivarChoosePosition()
    {
        choosePosition = true;
    }
    public void DesactivarChoosePosition()
    {
        choosePosition = false;
    }

    public void AddSpeed(float speed)
    {
        this.speed += speed;
    }

    public void SetNiveles(int mejora1Level, int mejora2Level, int ultimateLevel)
    {
        this.mejora1Level = mejora1Level;
        this.mejora2Level = mejora2Level;
        this.ultimateLevel = ultimateLevel;
    }

    public virtual void AumentarPowerUpLevel()
    {
        powerUpLevel++;
    }

    public bool IntentarAumentarPowerUpLevel(bool aumentarEnemigo)
    {
        bool aumentado = false;
        // The level only rises from below 5, so it tops out at 5. At 4 it becomes 5 and the method
        // returns true. At 5 nothing changes and it returns false.
        if (powerUpLevel < 5)
        {
            aumentado = true;
            AumentarPowerUpLevel();
            if (aumentarEnemigo)
            {
                // Relies on the EnemyController found in Awake.
                enemyController.PowerUpRecogido();
            }
            
        }
        return aumentado;
    }

    public int GetPowerUpLevel()
    {
        return powerUpLevel;
    }
    public void MoveToPoint(Vector3 point, float msDelay)
    {
        // A point with the same x as the ship counts as direction -1.
        int direction = 0;
        if (point.x > transform.position.x)
        {
            direction = 1;
        }
        else
        {
            direction = -1;
        }
        MoveToPoint(point, msDelay, direction);
    }

    public void MoveToPoint(Vector3 point, float msDelay, int direction)
    {
        animator.SetInteger("Direccion", direction);
        destinationToMove = point;
        moveShip = true;
    }

    public virtual void SetNivelAtaqueGeneral(int level)
    {
        generalAttackLevel = level;
    }

    public virtual void AumentarPotenciaPorMuerte(int navesVivas) { }
    public virtual void AumentarPotenciaPorFaltaDeNaves(int navesVivas) { }

    public virtual void ActivarUltimate()
    {

    }
    public virtual void DesactivarUltimate()
    {

    }
    public virtual void MatarNave()
    { }
    public virtual void OnTriggerEnter(Collider other)
    {
        // Only colliders tagged "Enemy" are handled. The enemy component is searched on the
        // collider and its parents.
        if (other.tag == "Enemy")
        {
            GenericEnemy enemigo = other.GetComponentInParent<GenericEnemy>();
            if (enemigo != null)
            {
                enemigo.ColisionJugador();
            }
        }
    }

    public virtual void DesactivarArma()
    {
        if(weapon != null)
        {
            weapon.enabled = false;
        }
    }

    public virtual void ActivarArma()
    {
        if (weapon != null)
        {
            weapon.enabled = true;
        }
    }
}
