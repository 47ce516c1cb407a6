/*
 * Rotates this object each frame by rotateAxis * rotationSpeed Euler degrees per second in local
 * space.
 */
using UnityEngine;

public class RorateAxis : MonoBehaviour
{
    public Vector3 rotateAxis = Vector3.right;
    public float rotationSpeed = 2;

    private void Update()
    {
        transform.Rotate(rotateAxis * rotationSpeed * Time.deltaTime);
    }
}
