/*
 * A shield with a health bar that moves toward points it is sent to. Start fills hp to maxHp,
 * syncs the slider and attaches the hit effect. MoveToPoint sets a destination, a delay and a
 * facing for the animator; Update then steps toward the destination at speed units per second and
 * sets Direccion to 0 once within 6 units on x. Damage is capped per hit, and the method returns
 * the remaining hp.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerShield : MonoBehaviour
{
    public Slider hpSlider;

    public GameObject shieldFX;
    public float speed = 5;
    public float maxHp = 10;
    public UpgradeController upgradeController;
    private float hp = 10;

    private Vector3 destinationToMove;
    [HideInInspector]
    public Vector3 offSet;
    protected int powerUpLevel;
    private bool moveShip;
    protected Animator animator;

    private float nextTimeToMove;

    // Use this for initialization
    private void Start()
    {
        animator = GetComponent<Animator>();
        destinationToMove = transform.position;
        powerUpLevel = 0;

        hp = maxHp;
        hpSlider.maxValue = maxHp;
        hpSlider.value = hp;

        GameObject shieldFxPrefab = upgradeController.GetFxShieldHit();

        shieldFX = Instantiate(shieldFxPrefab, transform);
    }

    // Update is called once per frame
    protected void Update()
    {
        if (moveShip)
        {
            if (Mathf.Abs(transform.position.x - destinationToMove.x) <= 6)
            {
                animator.SetInteger("Direccion", 0);
            }
            if (transform.position != destinationToMove)
            {
                if (Time.timeSinceLevelLoad > nextTimeToMove)
                {
                    Vector3 pos = Vector3.MoveTowards(transform.position, destinationToMove, speed * Time.deltaTime);
                    transform.position = pos;
                }
            }
            else
            {
                // MoveTowards lands exactly on the target, so this equality check ends the move.
                moveShip = false;
            }
        }
    }

    public void AddMaxHp(float maxHp)
    {
        this.maxHp += maxHp;
        // Raising the maximum also heals to full.
        hp = this.maxHp;
        hpSlider.maxValue = this.maxHp;
        hpSlider.value = hp;
    }

    public void FullHeal()
    {
        hp = maxHp;
        hpSlider.maxValue = maxHp;
        hpSlider.value = hp;
    }

    public void AddSpeed(float speed)
    {
        this.speed += speed;
    }

    public float AplicarDaño(float damage)
    {

        // Turning the effect off and on restarts it on every hit.
        shieldFX.SetActive(false);
        shieldFX.SetActive(true);
        // Each hit is capped at a fifth of maxHp, so with maxHp 10 no hit removes more than 2 and
        // emptying a full shield takes at least five hits.
        if (damage > maxHp / 5)
        {
            damage = maxHp / 5;
        }
        hp -= damage;
        hpSlider.value = hp;
        // The returned value can go below 0 when the last hit exceeds what is left.
        return hp;
    }

    public void MoveToPoint(Vector3 point, float msDelay)
    {
        if (point.x > transform.position.x)
        {
            animator.SetInteger("Direccion", 1);
        }
        else
        {
            animator.SetInteger("Direccion", -1);
        }
        nextTimeToMove = Time.timeSinceLevelLoad + (msDelay / 1000f);
        destinationToMove = point;
        moveShip = true;
    }
}
