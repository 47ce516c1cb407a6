/*
 * Wraps a capsule trigger that starts inactive, is turned on and off on request, is resized
 * through SetRadius, and is moved to an input point through RecibirInput.
 */
using UnityEngine;

public class DropPicker : MonoBehaviour {

    private CapsuleCollider dropPickerCollider;

    private void Awake()
    {
        dropPickerCollider = GetComponent<CapsuleCollider>();
    }

    private void Start()
    {
        DesactivarDropPicker();
    }

    public void SetRadius(float radius)
    {
        dropPickerCollider.radius = radius;
    }

    public void ActivarDropPicker()
    {
        gameObject.SetActive(true);
    }

    public void DesactivarDropPicker()
    {
        gameObject.SetActive(false);
    }


    public void RecibirInput(Vector3 point)
    {
        // This moves the object's own transform, because the collider is taken from the same
        // GameObject.
        this.dropPickerCollider.transform.position = point;
    }
}
