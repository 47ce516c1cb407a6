/*
 * A pickup that fires once when an object tagged Player or DropPicker enters its trigger: it plays
 * its sound, spawns the pickup effect, applies the effect its type selects and destroys itself.
 * Money and experience capsule drops are reported to the GameController on the object tagged
 * GameManager. Special attack and power-up drops go to the first SpecialAttackController or
 * PlayerController found.
 */
using UnityEngine;

public class Drop : MonoBehaviour
{

    public enum DropType { TIPO_DINERO, TIPO_SPECIALATTACK, TIPO_POWERUP, TIPO_EXP_CAPSULE };

    public AudioSource dropPickUpAS;
    public DropType tipo;
    public float cantidad;
    public GameObject pickUpFX;

    private bool recogido = false;

    public void OnTriggerEnter(Collider other)
    {

        if (other.tag == "Player" || other.tag == "DropPicker")
        {
            if (!recogido)
            {
                // The flag is set before the effect runs, so a second trigger entry in the same
                // frame, before destruction completes, can't apply it twice.
                recogido = true;
                ActivarDrop();
                Destroy(gameObject);
            }
        }
    }

    public void ActivarDrop()
    {
        if (dropPickUpAS != null)
        {
            dropPickUpAS.Play();
        }
        Instantiate(pickUpFX, transform.position, pickUpFX.transform.rotation);
        switch (tipo)
        {
            case DropType.TIPO_DINERO:
                GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameController>().GoldCollected();
                break;
            case DropType.TIPO_EXP_CAPSULE:
                GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameController>().ExpCapsuleCollected();
                break;
            case DropType.TIPO_SPECIALATTACK:
                FindObjectOfType<SpecialAttackController>().ActivarSpecialAttack();
                break;
            case DropType.TIPO_POWERUP:
                FindObjectOfType<PlayerController>().AumentarPowerUp();
                break;
        }
    }
}
