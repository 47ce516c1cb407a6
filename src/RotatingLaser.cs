/*
 * Laser drone that moves between random points, charges at each one, then fires all its child
 * lasers for msDurationLaser before relocating. Update runs the cycle MOVING, CHARGUING_LASER,
 * USING_LASER, and GoTo forces any running beam off before a move. Start widens every laser and
 * adds one drone model as a child. Dissapear ends the cycle and sends the drone toward z = 50 at
 * triple speed.
 */
using UnityEngine;

public class RotatingLaser: MonoBehaviour
{
    public Vector3[] positionsToGo;

    public float speed = 5.0f;
    /// <summary>
    /// Milliseconds the beams stay on; 3000 keeps them firing for three seconds before the drone
    /// moves on.
    /// </summary>
    public float msDurationLaser = 3000f;
    public float msRechargueTime = 1000f;

    private float nextTimeActivateLaser;
    private Laser[] lasers;
    [HideInInspector] public GameAudio gameAudio;

    private float currentSpeed;
    private const int MOVING = 0;
    private const int CHARGUING_LASER = 1;
    private const int USING_LASER = 2;
    private const int DISSAPEAR = 3;

    private Vector3 destination;
    private int estado;
    private UpgradeController upgradeController;


    private void Awake()
    {
        upgradeController = FindObjectOfType<UpgradeController>();
        // With includeInactive set to true, lasers on disabled child objects are collected too, so
        // width, damage and on/off calls reach all of them.
        lasers = GetComponentsInChildren<Laser>(true);
    }

    void Start()
    {
        // aumentar ancho laser
        foreach (var item in lasers)
        {
            item.SetWidth(2f);
        }

        GameObject droneModel = upgradeController.GetDroneLaserShip();

        GameObject instanciado = Instantiate(droneModel, this.transform);



        nextTimeActivateLaser = Time.timeSinceLevelLoad + msDurationLaser / 1000;
        // destination starts at the world origin, so without an earlier GoTo the drone first flies
        // to the origin and charges there.
        currentSpeed = speed;
    }

    void Update()
    {
        switch (estado)
        {
            case MOVING:
                var step = currentSpeed * Time.deltaTime;
                Vector3 newPosition = Vector3.MoveTowards(this.transform.position, destination, step);
                this.transform.position = newPosition;
                var distancia = Vector3.Distance(this.transform.position, destination);
                if (distancia < 0.45f)
                {
                    estado = CHARGUING_LASER;
					// The charge timer restarts on arrival; with 1000 ms the beams turn on one
					// second after the drone settles within 0.45 units.
					nextTimeActivateLaser = Time.timeSinceLevelLoad + msRechargueTime / 1000;
                    gameAudio.PlayEnemyRayCharge();
                }
                break;
            case CHARGUING_LASER:
                if (Time.timeSinceLevelLoad > nextTimeActivateLaser)
                {
                    ActivarLaser();
                }
                break;
            case USING_LASER:
                if (Time.timeSinceLevelLoad > nextTimeActivateLaser)
                {
                    DesactivarLaser();
                    // DesactivarLaser leaves the state at CHARGUING_LASER, so the GoTo inside
                    // FindNextDestination calls DesactivarLaser once more before switching to
                    // MOVING, repeating the off and stop calls and the timer reset.
                    FindNextDestination();
                }
                break;
            case DISSAPEAR:
                var step2 = currentSpeed * Time.deltaTime;
                Vector3 newPosition2 = Vector3.MoveTowards(this.transform.position, destination, step2);
                this.transform.position = newPosition2;
                break;
        }
    }

    public void SetDamage(int damage) {
        foreach (var item in lasers)
        {
            item.SetDamage(damage);
        }
    }

    [ContextMenu("TestearRotating")]
    public void TestGoTo()
    {
        Vector3 destination = new Vector3(9f, 0f, 5f);
        GoTo(destination);
    }

    public void GoTo(Vector3 position)
    {
        GoTo(position, this.speed);
    }

    public void GoTo(Vector3 position, float speed)
    {
        // Beams and charge sound are stopped before the drone travels.
        if (this.estado == CHARGUING_LASER || this.estado == USING_LASER)
        {
            DesactivarLaser();
        }
        this.currentSpeed = speed;
        destination = position;
        estado = MOVING;
    }

    public void ActivarLaser()
    {
        estado = USING_LASER;
        foreach (var item in lasers)
        {
            item.Activar();
        }
            
        nextTimeActivateLaser = Time.timeSinceLevelLoad + msDurationLaser / 1000;
        this.gameAudio.StopEnemyRayCharge();
        this.gameAudio.PlayEnemyRayAttack();
    }

    public void DesactivarLaser()
    {
        // Left in this state, the drone re-fires once the recharge time passes, unless a GoTo
        // moves it first.
        estado = CHARGUING_LASER;
        foreach (var item in lasers)
        {
            item.Desactivar();
        }
            
        nextTimeActivateLaser = Time.timeSinceLevelLoad + msRechargueTime / 1000;
        this.gameAudio.StopEnemyRayAttack();
        this.gameAudio.StopEnemyRayCharge();
    }


    public void StopAudio()
    {
        this.gameAudio.StopEnemyRayAttack();
        this.gameAudio.StopEnemyRayCharge();
    }

    public void Dissapear()
    {
        DesactivarLaser();
        this.destination = new Vector3(0f, 0f, 50);
        GoTo(destination, speed*3);
        // GoTo always sets MOVING, so DISSAPEAR is assigned after it; in that state Update only
        // moves toward z = 50 and never fires again.
        estado = DISSAPEAR;
    }


    public void FindNextDestination()
    {
        bool foundDestination = false;
        Vector3 destinoElegido = Vector3.zero;
        while (!foundDestination)
        {
            // Needs at least one entry farther than 0.55 from the current position; the loop draws
            // until it finds one, and an empty array gives index 0 and an out-of-range access.
            destinoElegido = positionsToGo[Random.Range(0, positionsToGo.Length)];
            float distancia = Vector3.Distance(this.transform.position, destinoElegido);
            if (distancia > 0.55f)
            {
                foundDestination = true;
            }
        }

        GoTo(destinoElegido, speed);
    }

}
