/*
 * Assigns the given material as the scene's skybox each time this component is enabled.
 */
using UnityEngine;

public class BackgroundChanger : MonoBehaviour
{
    public Material skyboxFinal;

    void Start()
    {

    }

    void OnEnable()
    {
        RenderSettings.skybox = skyboxFinal;
    }
}
