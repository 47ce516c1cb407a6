/*
 * Scatters background asteroid copies in a box around this object's position. This runs when the
 * scene starts, or on demand from the inspector context menu. In gameplay mode, Start replaces the
 * inspector prefab with the one the scene's UpgradeController returns, so that controller must
 * exist before generation; otherwise the inspector prefab is used. Each copy gets a random
 * position and rotation, is reparented if a parent is set, is scaled uniformly and is marked
 * static.
 */
using UnityEngine;

public class AsteroidFieldGenerator : MonoBehaviour
{

    public int cantidadAsteroidesCinturon = 50;
    public float amplitudCinturonX;
    public float amplitudCinturonY;
    public float amplitudCinturonZ;
    public Transform parent;
    public bool isGamePlay = true;
    public float scale = 1;
    public GameObject asteroidBackgroundPrefab;

    //Para volcar, buscar dinámicamente el objeto.
    private UpgradeController upgradeController;
    private void Start()
    {
        upgradeController = FindObjectOfType<UpgradeController>();
        if (isGamePlay)
        {

            asteroidBackgroundPrefab = upgradeController.GetAsteroidBackgroundField();
        }

        GenerarCinturonAsteroidesBackground();
    }

    [ContextMenu("GenerarAsteroides")]
    public void GenerarCinturonAsteroidesBackground()
    {

        for (int i = 0; i < cantidadAsteroidesCinturon; i++)
        {

            //Hago la instancia y la posicion randomica

            GameObject asteroid = Instantiate(asteroidBackgroundPrefab, GetRandomPosition(transform.position), GetRandomRotation());

            //Lo seteo con el parent
            if (parent != null)
            {
                // Passing true keeps the world position and rotation chosen at Instantiate instead
                // of reinterpreting them relative to the parent.
                asteroid.transform.SetParent(parent, true);
            }

            //Escalo el asteroide
            asteroid.transform.localScale = scale * Vector3.one;
            asteroid.isStatic = true;

        }

    }

    private Vector3 GetRandomPosition(Vector3 origen)
    {
        // Each axis is drawn on its own within [-amplitude, amplitude] around the origin; e.g.
        // amplitudCinturonX = 10 and origin x = 5 give x anywhere from -5 to 15.
        return origen + new Vector3(Random.Range(-amplitudCinturonX, amplitudCinturonX), Random.Range(-amplitudCinturonY, amplitudCinturonY), Random.Range(-amplitudCinturonZ, amplitudCinturonZ));
    }

    private Quaternion GetRandomRotation()
    {
        return Quaternion.Euler(Random.Range(0f, 360f), Random.Range(0f, 360f), Random.Range(0f, 360f));
    }


}
