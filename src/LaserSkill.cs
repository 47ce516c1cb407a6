using UnityEngine;

public class LaserSkill : MonoBehaviour
{
    [HideInInspector]
    public bool isActivated;
    public float damage = 6;
    public float msBetweenDesactivate = 3000;
    public LayerMask mask;
    private float nextTimeDesactivate;
    private LineRenderer line;
    private PlayerController playerController;
    // Use this for initialization
    void Start()
    {

        playerController = FindObjectOfType<PlayerController>();
        line = GetComponent<LineRenderer>();


    }

    // Update is called once per frame
    void Update()
    {
        if (isActivated)
        {
            line.SetPosition(0, playerController.playerShips[0].transform.position);
            line.SetPosition(1, playerController.playerShips[0].transform.position + Vector3.forward * 50f);

            RaycastHit hit;

            if (Physics.Raycast(transform.position, transform.forward, out hit, 500, mask))
            {
                IDamageble enemy = hit.collider.gameObject.GetComponent<IDamageble>();
                if (enemy != null)
                {
                    enemy.OnTakeDamage(damage);
                }
            }

            if (Time.timeSinceLevelLoad > nextTimeDesactivate)
            {
                Desactivar();
            }

        }

    }

    public void Activar()
    {
        isActivated = true;
        // The delay is converted from milliseconds to seconds; e.g. 3000 ms activated at 12 s of
        // level time switches off after 15 s.
        nextTimeDesactivate = Time.timeSinceLevelLoad + msBetweenDesactivate / 1000;
        line.enabled = true;
    }
    public void Desactivar()
    {
        line.enabled = false;
        isActivated = false;
    }
}
