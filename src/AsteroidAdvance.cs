using UnityEngine;

public class AsteroidAdvance : MonoBehaviour
{

    public float speed = 2;
    public float angleSpeed = 1;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        float velocidad = speed * Time.deltaTime;
        float angleVelocidad = angleSpeed * Time.deltaTime;

        transform.Rotate(angleVelocidad, angleVelocidad, angleVelocidad);

        // Moves along world -Z, so the spin applied above never bends its path.
        transform.Translate(Vector3.back * velocidad, Space.World);


    }
}
