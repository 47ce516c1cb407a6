/*
 * Sets the skybox material's _Rotation to elapsed time times speedMultiplier each frame.
 */
using UnityEngine;

public class SkyBoxRotation : MonoBehaviour
{

    public float speedMultiplier;

    void Update()
    {
        RenderSettings.skybox.SetFloat("_Rotation", Time.time * speedMultiplier);
    }
}
