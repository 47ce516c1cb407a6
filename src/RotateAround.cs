/*
 * Orbits this object around rotateBaseGO's position on a random axis, with each component picked
 * in Start from 0.1 to 1, at 20 * rotationSpeed degrees per second.
 */
using UnityEngine;

public class RotateAround : MonoBehaviour
{
    private Vector3 rotation;
    public float rotationSpeed = 2;
    public GameObject rotateBaseGO;

    void Start()
    {
        rotation = new Vector3(Random.Range(0.1f, 1f), Random.Range(0.1f, 1f), Random.Range(0.1f, 1f));
    }


    void Update()
    {
        transform.RotateAround(rotateBaseGO.transform.position, rotation, 20 * Time.deltaTime * rotationSpeed);
    }
}
