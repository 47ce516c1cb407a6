using UnityEngine;

/// <summary>
/// Enemy that follows a chain of cubic Bezier segments from pathMaker, can fire once, and leaves
/// when the last segment ends.
/// </summary>
public class PatrolEnemy : Enemy
{
    //Curva de bezier
    private int segmentIndex;
    private Vector3[] points;
    private bool mustShoot;
    private float t;
    private float timeToShoot = 0.5f;
    private bool shoted;
    [HideInInspector]
    public PathMaker pathMaker;
    public float speed = 1.0f;
    public StalkerProjectile projectile;
    public int shotDamage = 5;
    public float frameSpeed = 300;
    [HideInInspector]
    public int pathMakerIndex;

    public GameObject [] colliders;

    [HideInInspector] public GameAudio gameAudio;
    [HideInInspector] public EnemyController enemyController;

    protected override void Start()
    {
        base.Start();
        this.tipo = 3;
        speed = pathMaker.speed;
        points = pathMaker.GetPointsInSegment(segmentIndex);
        // The animator trigger is named after the path index, for example "2" for pathMakerIndex
        // 2.
        this.animator.SetTrigger(""+pathMakerIndex);
    }

    //This is the main function for interpolation,
    //it returns new movement for a custom speed
    protected override void Update()
    {
        base.Update();
        if(!this.congelado){
            transform.position = CubicCurve(points, t);
            //increase the [t] value to progress when the object
            //is going to reach the next path's segment
            //controlling the speed of the movement
            t += speed * Time.deltaTime;
            //timer
            if (t >= timeToShoot && !shoted && mustShoot) {
                Shoot();
            }
            //change to the next segment if the path

            if (t >= 1.0f)
            {
                if (segmentIndex + 1 < pathMaker.NumSegments)
                {
                    segmentIndex += 1;
                    t = 0;
                    points = pathMaker.GetPointsInSegment(segmentIndex);
                }
                else {
                    // After the last segment, t is left at 1 or more, so the enemy rests at the
                    // curve's end until Dissapear takes effect.
                    Dissapear();
                }
            }
        }
    }

    /// <summary>
    /// Only the collider at the given index stays active. An out-of-range index disables them all.
    /// </summary>
    public void SetCollider(int index) {
        int i = 0;
        foreach(GameObject go in colliders){
            if(index == i){
                go.SetActive(true);
            }else{
                go.SetActive(false);
            }
            i++;
        }
    }

    public override void SetEnemyLevel(int level)
    {
        base.SetEnemyLevel(level);
        // Integer division: level 5 adds 2 damage.
        shotDamage += (level / 2);
    }

    public void PrepareToShoot(){
        mustShoot = true;
        // The shot comes somewhere between 30% and 70% of the way through the current segment.
        timeToShoot = Random.Range(0.3f, 0.7f);
        
    }

    public void Shoot()
    {
        Vector3 playerShield = this.gameController.playerController.playerShield.transform.position;
        StalkerProjectile projectileInstance = Instantiate(
            this.projectile,
            this.transform.position,
            Quaternion.identity
        );
        projectileInstance.SetTarget(playerShield);
        projectileInstance.setDamage(this.shotDamage);
        shoted=true;
        this.gameAudio.PlayEnemeyShoot();
    }

    //Calculates the quadratic curve of three points
    private Vector3 QuadraticCurve(Vector3 a, Vector3 b, Vector3 c, float t)
    {
        var p0 = Vector3.Lerp(a, b, t);
        var p1 = Vector3.Lerp(b, c, t);
        return Vector3.Lerp(p0, p1, t);
    }

    //Calculates the cubic curve of four points. It uses the points where the two
    //curves are touching
    public Vector3 CubicCurve(Vector3[] vector, float t)
    {
        return CubicCurve(vector[0], vector[1], vector[2], vector[3], t);
    }

    //Calculates the cubic curve of four points. It uses the points where the two
    //curves are touching
    public Vector3 CubicCurve(Vector3 a, Vector3 b, Vector3 c, Vector3 d, float t)
    {
        var p0 = QuadraticCurve(a, b, c, t);
        var p1 = QuadraticCurve(b, c, d, t);
        return Vector3.Lerp(p0, p1, t);
    }
}
