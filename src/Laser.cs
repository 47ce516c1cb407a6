/*
 * A beam weapon drawn with a LineRenderer and backed by a CapsuleCollider that damages tagged
 * objects while they stay inside it. Awake reads the level of upgrade id 12 to choose the material
 * and hit effect, sizes the collider and leaves the beam deactivated, so Activar must be called
 * before it does anything. While active, Update raycasts along the line each frame, trims the line
 * and collider to the hit point, moves the hit effect there and counts frames; OnTriggerStay deals
 * damage once that count reaches framesBetweenDamage. With isForAttackPlayer it targets Player and
 * damages through PlayerController.
 */
using UnityEngine;

public class Laser : Weapon
{


    public GameObject[] hitFXUpgrades;
    public Material[] matUpgrades;
    private LineRenderer line;
    public float width;
    public float lenght = 50;
    public float damage = 2;
    public LayerMask mask;
    private Vector3 worldLaserPosition1;
    private Vector3 worldLaserPosition2;
    private CapsuleCollider capsuleCollider;
    public Vector3 secondPoint;
    /// <summary>
    /// The cadence is counted in active frames, not seconds; e.g. 20 frames at 60 fps gives one hit
    /// about every third of a second.
    /// </summary>
    public int framesBetweenDamage = 20;
    private int laserDamageCont;
    private PlayerController playerController;
    public bool isForAttackPlayer = false;
    private int upgradeLevel;
    private GameObject laserFX;
    private Vector3 laserFXInitialScale;
    private bool isActivated = true;
    private string tagToCompare = "Enemy";
    void Awake()
    {
        line = GetComponent<LineRenderer>();
        capsuleCollider = GetComponent<CapsuleCollider>();
        if (isForAttackPlayer)
        {
            playerController = FindObjectOfType<PlayerController>();
            tagToCompare = "Player";
        }
        // The level is read once here, so it stays fixed for the life of this object.
        upgradeLevel = UpgradeEngine.Instance.GetUpgradeSelectedLevel(12);
        // The initial collider runs back from the origin; e.g. lenght 50 gives center z = -25 and
        // height 50.
        capsuleCollider.center = new Vector3(0, 0, -lenght / 2);
        // The collider is slightly narrower than the drawn beam: width 1 gives radius about 0.45.
        capsuleCollider.radius = width / 2.2f;
        capsuleCollider.height = lenght;
        //Cambiamos el material segun el upgrade
        if (upgradeLevel < 3)
        {
            line.material = matUpgrades[0];
        }
        else if (upgradeLevel < 5)
        {
            line.material = matUpgrades[1];
        }
        else
        {
            line.material = matUpgrades[2];
        }
        //Cambiamos el hit FX segun el level
        if (upgradeLevel < 4)
        {
            laserFX = Instantiate(hitFXUpgrades[0], hitFXUpgrades[0].transform.position, hitFXUpgrades[0].transform.rotation);
        }
        else if (upgradeLevel < 6)
        {
            laserFX = Instantiate(hitFXUpgrades[1], hitFXUpgrades[1].transform.position, hitFXUpgrades[1].transform.rotation);
        }
        else if (upgradeLevel < 7)
        {
            laserFX = Instantiate(hitFXUpgrades[2], hitFXUpgrades[2].transform.position, hitFXUpgrades[2].transform.rotation);
        }
        else
        {
            laserFX = Instantiate(hitFXUpgrades[3], hitFXUpgrades[3].transform.position, hitFXUpgrades[3].transform.rotation);
        }
        // Stored so SetWidth scales from the original size instead of compounding on earlier
        // calls.
        laserFXInitialScale = laserFX.transform.localScale;

        //Si el laser es bajito no tiene FX.
        if (upgradeLevel < 2)
        {
            laserFX.SetActive(false);
        }

        // SetWidth resizes laserFX, so it has to run after the effect is created above.
        SetWidth(width);

        Desactivar();
    }


    // Update is called once per frame
    void Update()
    {
        if (isActivated)
        {
            // The line positions are treated as local to this transform and converted to world
            // space for the raycast.
            worldLaserPosition1 = transform.TransformPoint(line.GetPosition(0));
            worldLaserPosition2 = transform.TransformPoint(line.GetPosition(1));

            RaycastHit hit;
            Debug.DrawRay(worldLaserPosition1, worldLaserPosition2 - worldLaserPosition1, Color.red);
            // Only the direction of the current line matters here, since the cast length is fixed
            // at 60; after a hit that direction still points at the hit point.
            if (Physics.Raycast(worldLaserPosition1, worldLaserPosition2 - worldLaserPosition1, out hit, 60, mask))
            {

                line.SetPosition(1, transform.InverseTransformPoint(hit.point));

                // The collider height follows the hit distance, and its center sits half that
                // distance along Z, signed by -secondPoint.z; e.g. secondPoint (0,0,1) and a hit
                // at 10 give center z = (-5) * (-1) = 5.
                capsuleCollider.height = hit.distance;
                capsuleCollider.center = new Vector3(0, 0, -capsuleCollider.height / 2) * -secondPoint.z;
                if (upgradeLevel >= 2)
                {
                    if (!laserFX.activeSelf)
                    {
                        laserFX.SetActive(true);
                    }
                    // The effect is lifted 1.5 units above the hit point along world Y.
                    laserFX.transform.position = hit.point + Vector3.up * 1.5f;
                }
            }
            else
            {
                if (upgradeLevel >= 2 && laserFX.activeSelf)
                {
                    laserFX.SetActive(false);
                }
                // With no hit, the beam goes back to its full length, secondPoint scaled by
                // lenght.
                line.SetPosition(1, secondPoint * lenght);

                capsuleCollider.height = lenght;
                capsuleCollider.center = new Vector3(0, 0, -capsuleCollider.height / 2) * -secondPoint.z;
            }

            // The counter only grows while active, and it keeps its value across deactivation.
            laserDamageCont++;

        }


    }

    public void DestruirLaser()
    {
        Destroy(laserFX);
    }
    public void SetDamage(float damage)
    {
        this.damage = damage;
    }
    public void SetWidth(float width)
    {
        this.width = width;
        //Si es la primera mejora calculo un poco mejor, porque se ve turbio.
        if (upgradeLevel < 7)
        {
            line.startWidth = width;
        }
        else
        {
            line.startWidth = width / 1.5f;
        }
        line.endWidth = width;
        capsuleCollider.radius = width / 2.2f;
        // The effect grows with the width from its stored size; e.g. width 2 doubles it, since 1 +
        // 2 / 2 = 2.
        laserFX.transform.localScale = laserFXInitialScale * (1 + width / 2);
    }

    public void SetData(float width, float damage)
    {
        this.damage = damage;
        SetWidth(width);
    }

    /// <summary>
    /// Activar resets the line to run from the local origin to secondPoint * lenght, which
    /// overwrites any origin set before, so SetOrigen has to be called after it.
    /// </summary>
    [ContextMenu("ActivarLaser")]
    public void Activar()
    {
        isActivated = true;
        line.enabled = true;
        capsuleCollider.enabled = true;
        line.SetPosition(0, Vector3.zero);
        line.SetPosition(1, secondPoint * lenght);
    }
    public void Desactivar()
    {
        capsuleCollider.enabled = false;
        laserFX.SetActive(false);
        isActivated = false;
        line.enabled = false;
    }

    public void SetOrigen(Vector3 origen)
    {
        line.SetPosition(0, origen);
    }

    public void OnTriggerStay(Collider other)
    {
        // The first qualifying collider in a window resets the shared counter, so when several
        // targets overlap, only one of them is hit per window.
        if (other.tag == tagToCompare && laserDamageCont >= framesBetweenDamage)
        {
            laserDamageCont = 0;

            if (isForAttackPlayer)
            {
                playerController.AplicarDaño(damage);
            }
            else
            {
                IDamageble enemy = other.gameObject.GetComponent<IDamageble>();
                if (enemy == null)
                {
                    // Falls back to the parent chain so hits on child colliders reach the
                    // damageable entity.
                    enemy = other.gameObject.GetComponentInParent<IDamageble>();
                }

                if (enemy != null)
                {
                    enemy.OnTakeDamage(damage);
                }
            }
        }
    }
}
