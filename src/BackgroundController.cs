/*
 * Sets the scene skybox and background particles from the player's upgrades. At background level 8
 * or above it draws final skyboxes at random without repeats until all have been shown, both at
 * Start and at each new area. Below that level, Start uses the upgrade's own skybox and new areas
 * keep it. Upgrade 35 at level 5 or above recolors the particle prefab with a random gradient
 * before the prefab is instantiated.
 */
using System.Collections.Generic;
using UnityEngine;

public class BackgroundController : MonoBehaviour
{
    public Material[] finalSkyboxs;
    public Gradient[] gradientesForBackgroundFX;

    public UpgradeController upgradeController;

    private GameObject backgroundFX;

    private int level;

    /// <summary>
    /// Indices of the final skyboxes already shown in the current cycle.
    /// </summary>
    private List<int> indicesUsados = new List<int>();

    // Use this for initialization
    private void Start()
    {
        indicesUsados = new List<int>();
        NuevoBackground();
        GameObject backgroundParticles = upgradeController.GetFxBackground();
        level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(35);
        if (level >= 5)
        {
            ParticleSystem part = backgroundParticles.GetComponentInChildren<ParticleSystem>();
            var main = part.main;
            int color = Random.Range(0, gradientesForBackgroundFX.Length);
            main.startColor = gradientesForBackgroundFX[color];
        }
        backgroundFX = GameObject.Instantiate(backgroundParticles, backgroundParticles.transform.position, backgroundParticles.transform.rotation);
    }

    public void SetLevel(int nextLevel)
    {
        level = nextLevel;
    }

    public void DesactivarParticulas()
    {
        if (backgroundFX != null)
        {
            backgroundFX.SetActive(false);
        }
    }

    public void NuevoBackgroundArea()
    {
        if (upgradeController.LevelBackground() >= 8)
        {
            NuevoBackgroundFinal();
        }
    }

    public void NuevoBackground()
    {
        if (upgradeController.LevelBackground() >= 8)
        {
            NuevoBackgroundFinal();
            return;
        }
        RenderSettings.skybox = upgradeController.GetBackground();
    }

    private void NuevoBackgroundFinal()
    {
        bool yaLoTengo = false;
        // Once every skybox has been used, the cycle restarts: with three skyboxes and a used list
        // of [2, 0, 1], the list is cleared and any index may come next.
        if (indicesUsados.Count == finalSkyboxs.Length)
        {
            indicesUsados = new List<int>();
        }

        int lIndice = 0;
        // Rerolls until an unused index comes up; the reset above guarantees that one exists.
        while (!yaLoTengo)
        {
            lIndice = Random.Range(0, finalSkyboxs.Length);
            if (!indicesUsados.Contains(lIndice))
            {
                yaLoTengo = true;
            }
        }

        indicesUsados.Add(lIndice);
        RenderSettings.skybox = finalSkyboxs[lIndice];
    }
}
