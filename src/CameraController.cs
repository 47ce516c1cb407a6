/*
 * Slides the camera along world X toward the side where the player's first ship is, at speed units
 * per second, and stops once it reaches limit on either side of zero. Start needs a
 * PlayerController in the scene.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    // Use this for initialization
    private PlayerController playerController;
    public float limit = 2;
    public float speed = 1;
    void Start()
    {
        playerController = GameObject.FindObjectOfType<PlayerController>();

    }

    // Update is called once per frame
    void Update()
    {
        //Si no es nulo
        PlayerShip nave = playerController.GetFirstShip();
        // A null ship leaves the camera in place, and a ship exactly at x = 0 moves nothing.
        if (nave != null)
        {
            //Si no estoy en el limite
            if (nave.transform.position.x > 0)
            {

                // The limit is checked before the step, so one frame can pass it slightly; e.g.
                // limit 2, speed 1, x 1.99 and a 0.02 s frame end at 2.01.
                if (transform.position.x < limit)
                {
                    transform.position = new Vector3(transform.position.x + Time.deltaTime * speed, transform.position.y, transform.position.z);
                }
            }
            if (nave.transform.position.x < 0)
            {
                if (transform.position.x > -limit)
                {
                    transform.position = new Vector3(transform.position.x - Time.deltaTime * speed, transform.position.y, transform.position.z);
                }
            }
        }


    }
}
