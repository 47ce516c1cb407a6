/*
 * Spawns a background asteroid at a random x position with a random rotation, then schedules the
 * next one msbetweenAsteroids milliseconds later; for example, 2000 gives one asteroid every 2
 * seconds.
 */
using UnityEngine;

public class AsteroidController : MonoBehaviour
{
    public float msbetweenAsteroids;
    public UpgradeController upgradeController;

    private GameObject asteroidesFondoGameplay;
    private float nextTimeReleaseAsteroid;

    // Use this for initialization
    private void Start()
    {
        asteroidesFondoGameplay = upgradeController.GetAsteroidBackgroundGameplay();
    }

    // Update is called once per frame
    private void Update()
    {
        // nextTimeReleaseAsteroid starts at 0, so the first asteroid appears on the first frame
        // after the level loads.
        if (Time.timeSinceLevelLoad > nextTimeReleaseAsteroid)
        {
            GenerarAsteroideDeFondoGameplay();
        }
    }

    public void GenerarAsteroideDeFondoGameplay()
    {
        // Integer Random.Range excludes its upper bound, so x is a whole number from -50 to 49.
        Vector3 pos = new Vector3(Random.Range(-50, 50), -75, 130); ;
        GameObject.Instantiate(asteroidesFondoGameplay, pos, GetRandomRotation());
        nextTimeReleaseAsteroid = Time.timeSinceLevelLoad + (msbetweenAsteroids / 1000);
    }

    private Quaternion GetRandomRotation()
    {
        return Quaternion.Euler(Random.Range(0f, 360f), Random.Range(0f, 360f), Random.Range(0f, 360f));
    }
}
