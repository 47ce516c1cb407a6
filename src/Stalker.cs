/*
 * Enemy that repeatedly picks a random point at least 15 units away, walks there while feeding the
 * animator a blend value that rises and falls over the trip, fires one projectile at the player's
 * shield on arrival, waits msBetweenShootAndMove and picks again. NuevoDestino sets the target and
 * then CalcularAnimacionEnFuncionDeLaDistancia records the start distance and directions that
 * Update reads. The audio controller must be supplied through SetGameAudioController before the
 * first shot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Stalker : Enemy
{
    public float speed = 1.0f;
    public StalkerProjectile projectile;
	public int shotDamage = 5;

    private GameAudio gameAudio;
    private bool mover = true;
    private Vector3 target;
    /// <summary>
    /// Distance to the target when the trip began; the animation blend is measured against it.
    /// </summary>
    private float distanciaInicial;
    private bool destinoAlcanzado = false;
    public float msBetweenShootAndMove = 1000;

    /// <summary>
    /// Signs for the animator values, fixed once per trip by which side of the target the enemy
    /// starts on.
    /// </summary>
    private int axysXDirection = 1;
    private int axysZDirection = 1;



    protected override void Start()
    {
        base.Start();
        NuevoDestino();
    }

    protected override void Update()
    {
        if (this.mover)
        {
            var currentDistance = Vector3.Distance(this.transform.position, target);
            var absoluteValueAnimation = 0f;
            // Triangle ramp: the value climbs from 0 to 1 over the first half of the trip and
            // falls over the second. For a 20-unit trip, 5 units travelled gives 0.5, the midpoint
            // gives 1, and 4 units left gives 4 / 10 = 0.4. After NuevoDestino the start distance
            // is at least 15, so the halving never divides by zero.
            if ((distanciaInicial - currentDistance) >= distanciaInicial / 2)
            {
                var resta = currentDistance - (distanciaInicial / 2);
                var maxValue = distanciaInicial / 2 + resta;
                absoluteValueAnimation = maxValue / (distanciaInicial / 2);
            }
            else
            {
                absoluteValueAnimation = (distanciaInicial - currentDistance) / (distanciaInicial / 2);
            }
            this.animator.SetFloat("Horizontal", absoluteValueAnimation * axysXDirection);
            this.animator.SetFloat("Vertical", absoluteValueAnimation * axysZDirection);
            //continuar moviendose hasta que la distancia restante sea menor a X         
            if (currentDistance >= 0.5f)
            {
                var step = speed * Time.deltaTime;
                Vector3 newPosition = Vector3.MoveTowards(this.transform.position, target, step);
                this.transform.position = newPosition;
            }
            else
            {
                this.animator.SetBool("EstaEnMovimiento", false);
                destinoAlcanzado = true;
            }

            // mover = false blocks this whole block until the coroutine picks a new target, so
            // each stop fires one shot.
            if (destinoAlcanzado)
            {
                this.mover = false;
                this.Shoot();
                destinoAlcanzado = false;
                StartCoroutine(BuscarNuevoDestino());
            }
        }
    }

    public void SetGameAudioController(GameAudio gameAudio)
    {
        this.gameAudio = gameAudio;
    }

    public void CalcularAnimacionEnFuncionDeLaDistancia()
    {
        var distancia = Vector3.Distance(this.transform.position, target);
        distanciaInicial = distancia;
        if (this.transform.position.x > target.x)
        {
            axysXDirection = -1;
        }
        else
        {
            axysXDirection = 1;
        }
        if (this.transform.position.z > target.z)
        {
            axysZDirection = -1;
        }
        else
        {
            axysZDirection = 1;
        }
    }

    /// <summary>
    /// Stacks on the base scaling: level 2 gives AumentarHp 4 and then 2, raising both hitDamage
    /// and shotDamage by 2.
    /// </summary>
    public override void SetEnemyLevel(int level)
    {
        base.SetEnemyLevel(level);
        this.AumentarHp(level);
        shotDamage += level;
    }

    private void NuevoDestino()
    {
        bool foundDestination = false;

        while (!foundDestination)
        {
            // Integer Random.Range excludes the upper bound, so x is -13 to 12 and z is 2 to 29 in
            // whole units; y keeps the current height, so the distance check is horizontal.
            target = new Vector3(Random.Range(-13, 13), this.transform.position.y, Random.Range(2, 30));
            var distancia = Vector3.Distance(this.transform.position, target);
            //15 es una cantidad razonable como distancia, asi me aseguro no acercarme mucho y quedarme estatico
            if (distancia >= 15)
            {
                foundDestination = true;
            }
        }
        this.mover = true;
        // Must follow the target choice, since it reads the new target.
        CalcularAnimacionEnFuncionDeLaDistancia();
        this.animator.SetBool("EstaEnMovimiento", true);
    }

    public void Shoot()
    {
        Vector3 playerShield = this.gameController.playerController.playerShield.transform.position;
        StalkerProjectile projectileInstance = Instantiate(
            this.projectile,
            this.transform.position,
            Quaternion.identity
        );
        projectileInstance.setDamage(this.shotDamage);
        projectileInstance.SetTarget(playerShield);
        this.gameAudio.PlayEnemeyShoot();

    }

    private IEnumerator BuscarNuevoDestino()
    {
        // Milliseconds are converted to seconds: 1000 waits one second of scaled time after the
        // shot.
        yield return new WaitForSeconds(msBetweenShootAndMove / 1000);
        NuevoDestino();
    }
}
