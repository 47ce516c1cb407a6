/*
 * Moves this object toward endPosition at speed units per second while its uniform scale shrinks
 * from scaleFactor by scaleSpeed per second, and destroys it once the scale drops below zero. E.g.
 * scaleFactor 1 and scaleSpeed 2 last about half a second.
 */
using UnityEngine;


public class MoveParticlesUI : MonoBehaviour
{

    public Transform endPosition;
    public float scaleFactor, speed, scaleSpeed;
    private float currentScaleFactor;
    // Use this for initialization
    void Start()
    {
        transform.localScale = Vector3.one * scaleFactor;
        currentScaleFactor = scaleFactor;
    }

    // Update is called once per frame
    void Update()
    {
        float velocidad = speed * Time.deltaTime;
        currentScaleFactor = currentScaleFactor - scaleSpeed * Time.deltaTime;

        transform.position = Vector3.MoveTowards(transform.position, endPosition.position, velocidad);
        transform.localScale = Vector3.one * currentScaleFactor;
        if (transform.localScale.x < 0)
        {
            Destroy(gameObject);
        }
    }
}
