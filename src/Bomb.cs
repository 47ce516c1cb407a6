/*
 * A dropped bomb that gets a vertical impulse and plays a throw sound when it starts, and tilts
 * forward each frame. On its first contact with a trigger tagged "Suelo" it spawns its explosion
 * effect, damages the enemies and the active boss within explosionDistance, and destroys itself.
 * SetControllers must run before Start, because Start uses gameAudio and Explosion uses all three
 * references.
 */
using UnityEngine;

public class Bomb : MonoBehaviour {

    /// <summary>
    /// Applied along the y axis as an impulse in Start, so the negative default pushes the bomb
    /// downward.
    /// </summary>
    public float startForce = -5000;
    public GameObject explosionPrefab;
    public float damage = 50;
    public float explosionDistance = 2;

    [HideInInspector]
    public int nivel;
    public float damagePerLevel = 1;

    private EnemyController enemyController;
    private BossController bossController;
    private GameAudio gameAudio;
	public float turnSpeed = 5;
    /// <summary>
    /// Stops a second trigger contact from exploding the bomb again before the deferred Destroy
    /// removes it.
    /// </summary>
    private bool alreadyExplosion = false;			

	// Use this for initialization
	void Start () {
        GetComponent<Rigidbody>().AddForce(0,startForce, 0, ForceMode.Impulse);
        gameAudio.PlaySABombThrow();
	}
	
	// Update is called once per frame
	void Update () {
		// The bomb keeps tilting about x only while the reported local x angle is below 180
		// degrees.
		if (transform.localEulerAngles.x < 180)
		{
			float step = turnSpeed * Time.deltaTime;
			transform.Rotate(step,0,0);
		}
	}

    public void SetControllers(EnemyController _enemyController, BossController _bossController, GameAudio _gameAudio)
    {
        enemyController = _enemyController;
        bossController = _bossController;
        gameAudio = _gameAudio;
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Suelo" && !alreadyExplosion)
        {
            alreadyExplosion = true;
            Explosion();
            Destroy(gameObject);
        }
    }

    public void SetLevel(int level)
    {
        this.nivel = level;
    }

    private void Explosion()
    {
        Instantiate(explosionPrefab, transform.position, explosionPrefab.transform.rotation);
        // Null entries in the returned array are skipped by the check below.
        GenericEnemy[] enemigos = enemyController.GetAllEnemies();

        foreach(GenericEnemy enemy in enemigos)
        {
            if(enemy != null)
            {
                float distance = Vector3.Distance(transform.position, enemy.transform.position);
                if (distance <= explosionDistance)
                {
                    // Damage grows linearly with level. With the defaults of 50 and 1 per level, a
                    // level 3 bomb deals 53.
                    enemy.OnTakeDamage(damage + damagePerLevel * nivel);
                }
            }
        }

        Boss boss = bossController.GetActiveBoss();
        if (boss != null)
        {
            float distance = Vector3.Distance(transform.position, boss.transform.position);
            if (distance <= explosionDistance)
            {
                boss.OnTakeDamage(damage + damagePerLevel * nivel);
            }
        }

        gameAudio.PlaySABombExplosion();

    }
}
