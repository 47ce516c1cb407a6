/*
 * Laser drone run by a state machine in Update: it flies to a waiting point, charges for
 * msRechargueTime with a charge sound, then sweeps to the paired laser endpoint with its beam on,
 * turns it off and picks a new pair. Dissapear leaves the cycle for good and sends it toward z =
 * -33 at triple speed. Start adds two drone models as children at local x = -18 and x = 18, turned
 * 90 and -90 degrees about the vertical axis.
 */
using UnityEngine;

public class MovingLaser : MonoBehaviour
{
    /// <summary>
    /// Parallel arrays: entry i of positionsToGo is where the drone waits to charge, entry i of
    /// destinationsToGo is where it travels with the beam on.
    /// </summary>
    public Vector3[] positionsToGo;
    public Vector3[] destinationsToGo;

    public float speed;
    /// <summary>
    /// Milliseconds of charging; 1000 makes the beam start one second after arrival.
    /// </summary>
    public float msRechargueTime = 1000f;

    [HideInInspector] public GameAudio gameAudio;
    private const int MOVING = 0;
    private const int IDLE = 1;
    private const int MOVING_USING_LASER = 2;
    private const int DISSAPEAR = 3;


    private Laser laser;
    private Vector3 destination;
    private Vector3 laserFinalDestination;
    private int estado;
    private float currentSpeed;
    private float nextTimeActivateLaser;
    private UpgradeController upgradeController;

    private void Awake()
    {
        upgradeController = FindObjectOfType<UpgradeController>();
        laser = GetComponentInChildren<Laser>();
    }


    private void Start()
    {
        GameObject droneModel = upgradeController.GetDroneLaserShip();

        GameObject instanciado = Instantiate(droneModel, this.transform);
        GameObject instanciado2 = Instantiate(droneModel, this.transform);

        instanciado.transform.localPosition = new Vector3(-18f, 0, 0.6f);
        instanciado.transform.Rotate(Vector3.up * 90);

        instanciado2.transform.localPosition = new Vector3(18f, 0, 0.6f);
        instanciado2.transform.Rotate(Vector3.up * -90);
    }

    void Update()
    {
        switch (estado)
        {
            case MOVING:
                Mover(destination);
                var distancia = Vector3.Distance(this.transform.position, destination);
                // MoveTowards never overshoots, so the drone does get within 0.45 unless
                // currentSpeed is zero.
                if (distancia < 0.45f)
                {
                    estado = IDLE;
                    gameAudio.PlayEnemyRayCharge();
                    // IDLE fires the laser once timeSinceLevelLoad passes this deadline.
                    nextTimeActivateLaser = Time.timeSinceLevelLoad + msRechargueTime / 1000;
                }
                break;
            case IDLE:
                if (Time.timeSinceLevelLoad > nextTimeActivateLaser)
                {
                    ActivarLaser();
                }
                break;
            case MOVING_USING_LASER:
                // Steers by laserFinalDestination; the (0, 0, 7) point that ActivarLaser passes to
                // GoTo is stored in destination but not used in this state.
                Mover(laserFinalDestination);
                distancia = Vector3.Distance(this.transform.position, laserFinalDestination);
                if (distancia < .15f)
                {
                    DesactivarLaser();
                    // DesactivarLaser sets MOVING toward (0, 0, 25) at double speed, but
                    // FindNextDestination immediately replaces destination, state and speed, so
                    // the drone heads for the next waiting point at base speed.
                    FindNextDestination();
                }
                break;
            case DISSAPEAR:
        		// No transition leaves DISSAPEAR; the drone keeps closing on destination.
        		Mover(destination);
                break;
        }
    }

    public void StopAudio()
    {
        this.gameAudio.StopEnemyRayAttack();
        this.gameAudio.StopEnemyRayCharge();
    }

    public void SetDamage(int damage) {
        laser.SetDamage(damage);
    }

    public void Mover(Vector3 whereToGo) {
    	// currentSpeed stays 0 until a GoTo call, so a new drone stays still until GoTo or
    	// FindNextDestination runs.
    	var step = currentSpeed * Time.deltaTime;
        Vector3 newPosition = Vector3.MoveTowards(this.transform.position, whereToGo, step);
        this.transform.position = newPosition;
    }

    [ContextMenu("TestearRotating")]
    public void TestGoTo()
    {
        FindNextDestination();
    }

    /// <summary>
    /// Main overload; the others default the state to MOVING and the speed to the speed field.
    /// </summary>
    public void GoTo(Vector3 position, int estado, float speed)
    {
        destination = position;
        this.estado = estado;
        this.currentSpeed = speed;
    }

    public void GoTo(Vector3 position, float speed) {
    	GoTo(position, MOVING, speed);
    }

    public void GoTo(Vector3 position, int estado) {
    	GoTo(position, estado, this.speed);
    }

    public void GoTo(Vector3 position) {
    	GoTo(position, MOVING, this.speed);
    }

    public void ActivarLaser()
    {
        // Only the state and base speed from this call affect movement, because MOVING_USING_LASER
        // steers by laserFinalDestination.
        GoTo(new Vector3(0f, 0f, 7f), MOVING_USING_LASER);
        laser.Activar();
        this.gameAudio.StopEnemyRayCharge();
        this.gameAudio.PlayEnemyRayAttack();
    }

    public void DesactivarLaser()
    {
        GoTo(new Vector3(0f, 0f, 25f));
        currentSpeed*=2;
        laser.Desactivar();
        nextTimeActivateLaser = Time.timeSinceLevelLoad + msRechargueTime / 1000;
        this.gameAudio.StopEnemyRayAttack();
        this.gameAudio.StopEnemyRayCharge();
    }

    public void Dissapear()
    {
        // Order matters: DesactivarLaser stops the beam and sounds, GoTo sets triple speed but
        // also sets MOVING, so DISSAPEAR is assigned last to override it.
        DesactivarLaser();
        this.laserFinalDestination = new Vector3(0, 0, -10);
        this.destination = new Vector3(0f, 0f, -33);
        GoTo(destination, speed*3);
        estado = DISSAPEAR;
    }

    public void FindNextDestination()
    {
        // Requires a non-empty destinationsToGo with at least one entry farther than 0.55 from the
        // current position, and positionsToGo at least as long, because the same index reads both
        // arrays.
        bool foundDestination = false;
        Vector3 destinoElegido = Vector3.zero;
        while (!foundDestination)
        {
            int i = Random.Range(0, destinationsToGo.Length);
            destinoElegido = destinationsToGo[i];
            float distancia = Vector3.Distance(this.transform.position, destinoElegido);
            if (distancia > 0.55f)
            {
                foundDestination = true;
                this.laserFinalDestination = destinationsToGo[i];
                destinoElegido = positionsToGo[i];
            }
        }

        GoTo(destinoElegido, speed);
    }
}
