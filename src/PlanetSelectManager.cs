/*
 * Drives the planet carousel, in which the tracked-dolly camera's path position equals the index
 * of the selected planet in DataContainer's array. Derecha and Izquierda change the index within
 * bounds. Update then glides the camera toward it, and on arrival ActualizarDatos refreshes the
 * texts and lock panel and stores the index in PlayerPrefs. SelectPlanet opens the level list
 * through NavigationManager only for unlocked planets, and Back hides it.
 */
using Cinemachine;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PlanetSelectManager : MonoBehaviour
{
    public TextMeshProUGUI planetaNameUpgradedTxt;
    public Text planetaNameTxt;
    public Text planetaDescripcionTxt;
    public Text lockTxt;
    public NavigationManager navigationManager;
    public GameObject lockGO;
    public GameObject selectLevelGO;
    public CinemachinePath path;
    public CinemachineVirtualCamera virtualCameraRaw;
    public ToastManager toastManager;
    public LevelsLV levelsLV;
    private CinemachineTrackedDolly virtualCamera;
    private Planeta[] planetas;
    public float cameraSpeed = 1f;
    private bool animarCamera;
    private bool seleccionandoLevel;
    /// <summary>
    /// Index into planetas and also the target path position. Start restores it from PlayerPrefs.
    /// </summary>
    private int posicionActual;
    // Start is called before the first frame update
    void Start()
    {
        planetas = DataContainer.Instance.planetas;
        virtualCamera = virtualCameraRaw.GetCinemachineComponent<CinemachineTrackedDolly>();
        posicionActual = PlayerPrefs.GetInt("PosicionPlanetaLevelSelect", 0);
        virtualCamera.m_PathPosition = posicionActual;
        ActualizarDatos();
    }

    // Update is called once per frame
    void Update()
    {
        if (animarCamera)
        {
            // Distance for this frame: cameraSpeed 1 at 60 fps moves about 0.017 path units.
            float distancia = Time.deltaTime * cameraSpeed;
            if (virtualCamera.m_PathPosition > posicionActual)
            {
                virtualCamera.m_PathPosition -= distancia;
            }
            else
            {
                virtualCamera.m_PathPosition += distancia;
            }
            // Snaps once the gap is within one step. From 2.99 toward 3 with a step of 0.017, the
            // position becomes 3.007; the gap of 0.007 is within the step, so it is set to exactly
            // 3 and the texts update.
            if (Mathf.Abs(virtualCamera.m_PathPosition - posicionActual) <= distancia)
            {
                animarCamera = false;
                virtualCamera.m_PathPosition = posicionActual;
                ActualizarDatos();
            }
        }
    }
    public void ActualizarDatos()
    {
        Planeta planeta = planetas[posicionActual];

        PonerTextoCabecera(planeta.nombre);

        planetaDescripcionTxt.text = planeta.descripcion;

        int actualArea = SEngine.Instance.GetArea();

        // The planet is locked while its unlock area is above the current area; equal areas count
        // as unlocked.
        if (planeta.areaToUnlock > actualArea)
        {
            lockGO.SetActive(true);
            lockTxt.text = $"Unlock at area {planeta.areaToUnlock}";
        }
        else
        {
            lockGO.SetActive(false);
        }

        PlayerPrefs.SetInt("PosicionPlanetaLevelSelect", posicionActual);
        PlayerPrefs.Save();
    }

    private void PonerTextoCabecera(string texto)
    {
        planetaNameTxt.text = texto;
        // The TextMeshPro header shows the lower-case form of the name.
        planetaNameUpgradedTxt.text = texto.ToLowerInvariant();
    }

    public void Derecha()
    {
        if (posicionActual < planetas.Length - 1)
        {
            posicionActual++;
            animarCamera = true;
        }
    }
    public void Izquierda()
    {
        if (posicionActual >= 1)
        {
            posicionActual--;
            animarCamera = true;
        }
    }
    public void SelectPlanet()
    {
        Planeta planeta = planetas[posicionActual];
        int actualArea = SEngine.Instance.GetArea();
        if (planeta.areaToUnlock > actualArea)
        {
            toastManager.MostrarToast($"Explore area {planeta.areaToUnlock} to unlock this planet");
        }
        else
        {
            // Raises NavigationManager's depth so the back button reaches CloseLevelSelect, which
            // calls Back here.
            navigationManager.OpenLevelSelect();
            seleccionandoLevel = true;
            levelsLV.Actualizar(planeta.posicion);
            selectLevelGO.SetActive(true);
        }

    }
    public void Back()
    {
        if (seleccionandoLevel)
        {
            seleccionandoLevel = false;
            selectLevelGO.SetActive(false);
        }
    }

}
