/*
 * A line renderer laser. While it is active, it casts a ray each frame from its first point toward
 * its second and moves a hit effect onto the hit point. Every few frames it damages the IDamageble
 * found in the hit object's parents. It then stretches the second point toward the aimed target,
 * up to the hit distance. CreateHitFX must run before Activar or Desactivar, since both use the
 * effect it creates.
 */
using UnityEngine;

public class SALaser : MonoBehaviour
{
    public LayerMask mask;
 

    /// <summary>
    /// Damage lands on the frame after the counter reaches this value. With 10, a steady hit deals
    /// damage once every 11 frames.
    /// </summary>
    public int framesPerHit = 10;
    public float damage = 2;
    private int nivel;
    public float damagePerLevel = 0.2f;

    private LineRenderer line;
    private GameObject laserHitFX;
    private Vector3 target;
    private Vector3 worldLaserPosition1;
    private Vector3 worldLaserPosition2;
    private bool activo = false;

    private int lastFrameHitted;
    private float totalDamage;

    private void Awake()
    {
        line = GetComponent<LineRenderer>();
        totalDamage = damage + damagePerLevel;
    }


    private void Update()
    {
        if (activo)
        {
            RaycastHit hit;
            // Length used for the line when the ray hits nothing. The ray itself reaches 60 units.
            float distanceToTravel = 50;

            // The stored line points are treated as local and converted to world space for the
            // ray.
            worldLaserPosition1 = transform.TransformPoint(line.GetPosition(0));
            worldLaserPosition2 = transform.TransformPoint(line.GetPosition(1));

            if (Physics.Raycast(worldLaserPosition1, worldLaserPosition2 - worldLaserPosition1, out hit, 60, mask))
            {
                distanceToTravel = Vector3.Distance(worldLaserPosition1, hit.point);
                
                if(laserHitFX != null)
                {
                    if (!laserHitFX.activeSelf)
                        laserHitFX.SetActive(true);

                    // The effect is lifted 1.5 units above the hit point.
                    laserHitFX.transform.position = hit.point + Vector3.up * 1.5f;
                }


                if (lastFrameHitted >= framesPerHit)
                {
                    IDamageble damageble = hit.collider.gameObject.GetComponentInParent<IDamageble>();

                    if (damageble != null)
                    {
                        damageble.OnTakeDamage(totalDamage);
                    }

                    lastFrameHitted = 0;
                }
                else
                {
                    lastFrameHitted++;
                }
            }
            else if(laserHitFX != null)
            {
                if (laserHitFX.activeSelf)
                    laserHitFX.SetActive(false);
            }

            // The far point goes along the direction to the target at the hit distance and is then
            // set to y 0. A hit 8 units away puts it 8 units toward the target.
            Vector3 direccion = target - worldLaserPosition1;
            Vector3 newPosition = worldLaserPosition1 + direccion.normalized * distanceToTravel;
            newPosition.y = 0;

            line.SetPosition(1, newPosition);


           

        }
    }

    public void SetNivel(int level)
    {
        nivel = level;
        // With the defaults of 2 and 0.2, level 5 deals 3 per hit.
        totalDamage = damage + damagePerLevel * nivel;
    }

    public void SetMaterial(Material mat)
    {
        this.line.material = mat;
    }

    public void CreateHitFX(GameObject fx)
    {
        laserHitFX = Instantiate(fx, fx.transform.position, fx.transform.rotation);
        laserHitFX.transform.SetParent(transform);
        laserHitFX.SetActive(false);
    }

    public void Activar()
    {
        this.line.enabled = true;
        this.activo = true;
        laserHitFX.SetActive(true);
    }

    public void Desactivar()
    {
        activo = false;
        this.line.enabled = false;
        laserHitFX.SetActive(false);
    }

    public void ApuntarLaser(Vector3 posicion)
    {
        target = posicion;
    }

    public void SetOrigen(Vector3 origen)
    {
        line.SetPosition(0, origen);
    }
}
