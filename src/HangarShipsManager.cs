/*
 * Drives the hangar screen: it places one 3D ship model, one decoration and an optional light per
 * entry of DataContainer's ship list, 10 units apart on x. It stretches the floor, the wall and
 * their textures to that count, and moves a Cinemachine dolly camera between the ships. Start must
 * run its steps in order, because the camera path, the models and the slot images all depend on
 * the ships array it loads. Left and right navigation change posicionActual; Update follows that
 * index with the camera, and ActualizarDatos shows that ship's name, description, upgrade levels
 * and prices. Upgrades are paid from CloudVariables.Dinero through SEngine and saved to disk, and
 * the five ship slots are stored as a cloud string of ship ids, with hangar upgrade 6's level
 * setting how many slots are open.
 */
using Cinemachine;
using CloudOnce;
using CloudOnce.CloudPrefs;
using CloudOnce.Internal;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HangarShipsManager : MonoBehaviour
{
    public enum ShipID
    {
        FALCOT,
        BEAMER,
        BIGSHOOTS,
        ENERGY,
        FOXTEER,
        MOONSIDE
    }

    public NavigationManager navigationManager;
    public MenuAudioManager menuAudioManager;
    public UIUpgradeManager upgradeManager;

    public Text nombreShipTxt;
    public Text DescripcionShipTxt;
    public Text mejora1Txt;
    public Text mejora2Txt;
    public Text mejora1PrecioTxt;
    public Text mejora2PrecioTxt;
    public Text ultimatePrecioTxt;
    public Text dineroTxt;
    public Text mainDineroTxt;

    public GameObject sueloHangarGO;
    public GameObject paredHangarGO;
    public GameObject PopUpShipGO;
    public GameObject hangarModelGO;
    public Light pointLight;

    public CinemachinePath path;

    public CinemachineVirtualCamera virtualCameraRaw;

    public Image[] imagenesShip;
    public Image[] candadosImagenesShip;

    public Vector3 decorationStartPoint;

    public GameObject lockGO;
    public Text lockText;

    public ToastManager toastManager;

    public GeneralPopUp generalPopUp;

    /// <summary>
    /// Dolly component taken from virtualCameraRaw in Start; Update moves it by changing its
    /// m_PathPosition.
    /// </summary>
    CinemachineTrackedDolly virtualCamera;

    /// <summary>
    /// Drawn at full alpha on empty slots that lie beyond the number of bought slots.
    /// </summary>
    [HideInInspector]
    public Sprite candadoShipSprite;

    /// <summary>
    /// Update frames allowed before hangarFX restarts; with 400 the restart happens once every 402
    /// frames, because the counter must go past this value and then drops back to 0.
    /// </summary>
    public int framesUntilFXReset = 400;

    /// <summary>
    /// Same array as DataContainer.Instance.ships; posicionActual indexes it, and every spawn loop
    /// walks it in order, so ship i sits at 10 * i on x.
    /// </summary>
    private Ship[] ships;
    /// <summary>
    /// Path positions per ship step; PrepareCamera fixes it at 1, so the camera target equals the
    /// ship index, with one waypoint per ship.
    /// </summary>
    private float cameraMoveQuantity;
    private int posicionActual;
    /// <summary>
    /// Set by Derecha and Izquierda, and cleared by Update once the camera has reached its target.
    /// </summary>
    bool animarCamera;

    /// <summary>
    /// Slot layout as ship ids joined by '|', where -1 marks an empty slot; the default
    /// '0|-1|-1|-1|-1' puts ship id 0 in the first of five slots.
    /// </summary>
    CloudString shipsPositions;

    /// <summary>
    /// Every object created by the spawn methods and PrepareLights, kept so ActualizarUpgrades can
    /// destroy them all before respawning.
    /// </summary>
    private List<GameObject> spawnedObject;
    private GameObject hangarDecorationGO;
    /// <summary>
    /// FX instance created by SpawnFX; Derecha and Izquierda shift it 10 units per ship step so it
    /// follows the selected ship.
    /// </summary>
    private GameObject hangarFX;

    void OnEnable()
    {
        // Refreshes both money labels each time the hangar is enabled again.
        ActualizarDinero();
    }

    void OnBecameVisible()
    {
        ActualizarDinero();
    }


    void Start()
    {
        // Must exist before ActualizarUpgrades, which reads this list and adds to it.
        spawnedObject = new List<GameObject>();

        
        ships = DataContainer.Instance.ships;
        shipsPositions = new CloudString("PosicionNaves", PersistenceType.Latest, "0|-1|-1|-1|-1", "0|-1|-1|-1|-1");
        virtualCamera = virtualCameraRaw.GetCinemachineComponent<CinemachineTrackedDolly>();
        // Sizes the hangar before the models spawn and before PrepareCamera rebuilds the path that
        // navigation follows.
        EscalarHangar();
        ActualizarUpgrades();
        PrepareCamera();
        PrepareLights();
        ActualizarImagenesShip();
        posicionActual = 0;
        ActualizarDatos();
    }

    // Update is called once per frame
    void Update()
    {
       
        if (animarCamera)
        {
            // For example, posicionActual 3 gives a target of 3, the fourth waypoint.
            float targetPosition = posicionActual * cameraMoveQuantity;
            // Steps toward the target at speed units per second, picking the direction from which
            // side of the target the camera is on.
            if(virtualCamera.m_PathPosition > targetPosition)
            {
                virtualCamera.m_PathPosition -= Time.deltaTime * speed;
            }
            else
            {
                virtualCamera.m_PathPosition += Time.deltaTime * speed;
            }

            // Within 0.025 the camera snaps exactly onto the target, which ends the per-frame
            // stepping.
            if(Math.Abs(virtualCamera.m_PathPosition - targetPosition) <= 0.025f)
            {
                animarCamera = false;
                virtualCamera.m_PathPosition = targetPosition;
            }
        }

        if(contador > framesUntilFXReset)
        {
            // Deactivating and then reactivating hangarFX restarts any of its components that
            // start when enabled.
            if (hangarFX != null)
            {
                hangarFX.SetActive(false);
                hangarFX.SetActive(true);
            }
            contador = 0;
        }
        else
        {
            contador++;
        }
    }

    /// <summary>
    /// Local position of the first ship model inside hangarModelGO; each later ship goes 10 units
    /// further along x, and the FX is offset from this point.
    /// </summary>
    public Vector3 initialPosition = new Vector3(0.31f,0.5f,0.7f);
    /// <summary>
    /// Speed of the camera along the path, in path positions per second.
    /// </summary>
    public float speed = 1f;

    private int contador;

    /// <summary>
    /// Redraws the five slot images and their lock icons from hangar upgrade 6 and shipsPositions.
    /// </summary>
    private void ActualizarImagenesShip()
    {
        HangarUpgrade hangarUpgrade = DataContainer.Instance.GetHangarUpgradeByID(6);

        // Slot i counts as bought when i is below the upgrade level; for example, level 2 opens
        // slots 0 and 1 and shows locks on slots 2, 3 and 4.
        for (int i = 0; i < 5; i++)
        {
            if(i >= hangarUpgrade.nivel.Value)
            {
                candadosImagenesShip[i].gameObject.SetActive(true);
            }
            else
            {
                candadosImagenesShip[i].gameObject.SetActive(false);
            }
        }

        string[] values = shipsPositions.Value.Split('|');
        // int.Parse throws a FormatException on any piece that is not an integer, such as the
        // empty piece left by a stray separator.
        int[] intValues = Array.ConvertAll(values, (piece) => { return int.Parse(piece); });

        for (int i = 0; i < intValues.Length; i++)
        {
            
            // An empty locked slot shows the lock sprite at full alpha; an empty open slot shows a
            // black square at 0.75 alpha with no sprite.
            if(intValues[i] == -1)
            {
                Color c = imagenesShip[i].color;

                if(i >= hangarUpgrade.nivel.Value)
                {
                    c.a = 1;
                    imagenesShip[i].sprite = candadoShipSprite;
                    
                }
                else
                {
                    c = Color.black;
                    c.a = .75f;
                    imagenesShip[i].sprite = null;
                }
                imagenesShip[i].color = c;
            }
            else
            {
                // Finds the ship by its id, not by index; if no ship has that id, the image keeps
                // whatever it showed before.
                foreach (Ship ship in DataContainer.Instance.ships)
                {
                    if (ship.id == intValues[i])
                    {
                        Color c = Color.white;
                        c.a = 1f;
                        imagenesShip[i].color = c;
                        imagenesShip[i].sprite = ship.shipSprite;

                        break;
                    }
                }

            }
        }
    }

    public void ComprarHuecoShip()
    {
        // Both popup handlers are removed first, so the popup's next use does not run this
        // purchase again.
        generalPopUp.OnNoButton -= NoComprarHuecoShip;
        generalPopUp.OnSiButton -= ComprarHuecoShip;

        HangarUpgrade hangarUpgrade = DataContainer.Instance.GetHangarUpgradeByID(6);
        // A throwaway GameObject hosts a HangarUpgradesAdapter only to run its purchase of upgrade
        // 6, and Unity destroys it at the end of the frame.
        GameObject dummy = new GameObject();
        HangarUpgradesAdapter hua = dummy.AddComponent<HangarUpgradesAdapter>();

        hua.toastManager = toastManager;

        hua.SetContent(hangarUpgrade);
        hua.UpgradearHangarUpgrade();

        Destroy(dummy);

        navigationManager.ResetTime();
        navigationManager.Back();
        // Redraws the slots so the newly bought one shows as open.
        ActualizarImagenesShip();
    }

    public void NoComprarHuecoShip()
    {
        navigationManager.Back();
        // Unsubscribing here as well keeps the two handlers paired, whichever button closes the
        // popup.
        generalPopUp.OnNoButton -= NoComprarHuecoShip;
        generalPopUp.OnSiButton -= ComprarHuecoShip;
    }

    /// <summary>
    /// position is 1-based and maps to slot position - 1; with upgrade level 2, positions 1 and 2
    /// take the current ship, while position 3 opens the buy-slot popup.
    /// </summary>
    public void SetShipPosition(int position)
    {
        HangarUpgrade hangarUpgrade = DataContainer.Instance.GetHangarUpgradeByID(6);

        if (position > hangarUpgrade.nivel.Value)
        {
            menuAudioManager.PlayLockedClip();

            generalPopUp.OnNoButton += NoComprarHuecoShip;
            generalPopUp.OnSiButton += ComprarHuecoShip;

            navigationManager.HangarGeneralPopUpOpen();

            // Recomputes coste before it is placed in the popup message.
            hangarUpgrade.CalcularCostes();
            generalPopUp.MostrarSiNoPopUp("Do you want to buy a ship slot for " +  hangarUpgrade.coste + "$?", "It will increase your ship capacity.","Yes","No", true);

        }
        else
        {
            // The slot receives the ship being browsed, which is ships[posicionActual].
            Ship ship = ships[posicionActual];

            imagenesShip[position - 1].sprite = ship.shipSprite;

            string[] values = shipsPositions.Value.Split('|');
            values[position - 1] = ship.id.ToString();

            // The updated string is written back and saved at once, so the slot choice persists.
            shipsPositions.Value = Utils.ArrayToString(values);

            DataManager.SaveToDisk();

            menuAudioManager.PlayMenuClick2();

            navigationManager.ResetTime();
            navigationManager.Back();
        }
    }

    public void AumentarMejora1()
    {
        // Checks the level cap first, then the money; the cost is deducted using the value read
        // before the level rises, and ActualizarDatos then shows the new level and cost.
        if (ships[posicionActual].PuedeMejorar1())
        {
            if (CloudVariables.Dinero >= ships[posicionActual].mejora1Coste)
            {
                SEngine.Instance.DisminuirDinero(ships[posicionActual].mejora1Coste);
                menuAudioManager.PlayBuyACtion();
                ships[posicionActual].AumentarMejora1();
                ActualizarDatos();
                DataManager.SaveToDisk();
            }
            else
            {
                menuAudioManager.PlayLockedClip();
                toastManager.MostrarToast("You don't have enough money");
            }
        }
        else
        {
            menuAudioManager.PlayLockedClip();
            toastManager.MostrarToast("It is fully upgraded");
        }

    }
    /// <summary>
    /// Same flow as AumentarMejora1, applied to the second upgrade.
    /// </summary>
    public void AumentarMejora2()
    {
        if (ships[posicionActual].PuedeMejorar2())
        {
            if (CloudVariables.Dinero >= ships[posicionActual].mejora2Coste)
            {
                SEngine.Instance.DisminuirDinero(ships[posicionActual].mejora2Coste);
                menuAudioManager.PlayBuyACtion();
                ships[posicionActual].AumentarMejora2();
                ActualizarDatos();
                DataManager.SaveToDisk();
            }
            else
            {
                menuAudioManager.PlayLockedClip();
                toastManager.MostrarToast("You don't have enough money");
            }
        }
        else
        {
            menuAudioManager.PlayLockedClip();
            toastManager.MostrarToast("It is fully upgraded");
        }


    }
    /// <summary>
    /// Same flow as AumentarMejora1, applied to the ultimate.
    /// </summary>
    public void AumentarUltimate()
    {
        if (ships[posicionActual].PuedeMejorarUltimate())
        {
            if (CloudVariables.Dinero >= ships[posicionActual].ultimateCoste)
            {
                SEngine.Instance.DisminuirDinero(ships[posicionActual].ultimateCoste);
                menuAudioManager.PlayBuyACtion();
                ships[posicionActual].AumentarUltimate();
                ActualizarDatos();
                DataManager.SaveToDisk();
            }
            else
            {
                menuAudioManager.PlayLockedClip();
                toastManager.MostrarToast("You don't have enough money");
            }
        }
        else
        {
            menuAudioManager.PlayLockedClip();
            toastManager.MostrarToast("It is fully upgraded");
        }
    }

    /// <summary>
    /// Editor helper that raises the current ship's ultimate, upgrade 2 and upgrade 1 up to 100
    /// times each without charging money, saving after every step.
    /// </summary>
    [ContextMenu("Test Full upgrade ship")]
    public void TestFullUpgraded()
    {
        for (int i = 0; i < 100; i++)
        {
            if (ships[posicionActual].PuedeMejorarUltimate())
            {
                ships[posicionActual].AumentarUltimate();
                ActualizarDatos();
                DataManager.SaveToDisk();
            }
            if (ships[posicionActual].PuedeMejorar2())
            {
                ships[posicionActual].AumentarMejora2();
                ActualizarDatos();
                DataManager.SaveToDisk();
            }
            if (ships[posicionActual].PuedeMejorar1())
            {
                ships[posicionActual].AumentarMejora1();
                ActualizarDatos();
                DataManager.SaveToDisk();
            }
        }
    }

    public void SelectShip()
    {
        Ship ship = ships[posicionActual];
        // A ship can be placed in a slot only when its areaUnlock is at or below the current area;
        // the slot images are redrawn before the popup opens.
        if (ship.areaUnlock <= SEngine.Instance.GetArea())
        {
            ActualizarImagenesShip();
            PopUpShipGO.SetActive(true);
            menuAudioManager.PlayMenuClick2();
        }
        else
        {
            toastManager.MostrarToast("This ship is locked until you reach area " + ship.areaUnlock);
            menuAudioManager.PlayLockedClip();
        }
    }

    public void Derecha()
    {
        // Stops at the last ship; the FX moves 10 units, the same spacing every spawn loop uses,
        // so it stays beside the selected ship.
        if (posicionActual < ships.Length - 1)
        {
            posicionActual++;
            animarCamera = true;
            if (hangarFX != null)
            {
                hangarFX.transform.position = hangarFX.transform.position + Vector3.right * 10;
            }
            ActualizarDatos();
        }
    }

    public void Izquierda()
    {
        // Mirror of Derecha that stops at index 0.
        if (posicionActual > 0)
        {
            posicionActual--;
            animarCamera = true;
            if (hangarFX != null)
            {
                hangarFX.transform.position = hangarFX.transform.position - Vector3.right * 10;
            }

            ActualizarDatos();
        }
    }

    public void ActualizarDinero()
    {
        dineroTxt.text = CloudVariables.Dinero + "$";
        mainDineroTxt.text = CloudVariables.Dinero + "$";
    }

    public void ActualizarDatos()
    {
        ActualizarDinero();

        Ship ship = ships[posicionActual];

        nombreShipTxt.text = ship.nombre;
        // Uses rich-text size and color tags, so the Text component needs rich text enabled to
        // render them.
        DescripcionShipTxt.text = "<size=70><color=#FFD900FF>Description</color></size>  \n" + ship.description + " \n\n<size=70><color=#FFD900FF>Ultimate</color></size> \n" + ship.ultimateDescription;
        mejora1Txt.text = ship.nombreMejora1;
        mejora2Txt.text = ship.nombreMejora2;
        mejora1PrecioTxt.text = "Level " + ship.mejora1Level.Value + "/" + ship.maxLevelMejora1 + " \n" + ship.mejora1Coste + "$";
        mejora2PrecioTxt.text = "Level " + ship.mejora2Level.Value + "/" + ship.maxLevelMejora2 + " \n " + ship.mejora2Coste + "$";
        ultimatePrecioTxt.text = "Level " + ship.ultimateLevel.Value + "/" + ship.maxLevelUltimate + " \n" + ship.ultimateCoste + "$";


        // Same area check as SelectShip, used here to show the lock overlay and the area that
        // unlocks the ship.
        if (ship.areaUnlock > SEngine.Instance.GetArea())
        {
            lockGO.SetActive(true);
            lockText.text = "Unlock at area " + ship.areaUnlock;
        }
        else
        {
            lockGO.SetActive(false);
        }
    }

    private void PrepareLights()
    {
        int levelLights = UpgradeEngine.Instance.GetUpgradeSelectedLevel((int)Upgrade.UpgradeTypeID.HANGAR_SHIP_MODEL);

        // Light upgrade level 7 or higher turns on pointLight and adds one copy for each extra
        // ship, each copy 10 units further along x.
        if (levelLights >= 7)
        {
            pointLight.gameObject.SetActive(true);

            for (int i = 1; i < ships.Length; i++)
            {
                Light li = Instantiate(pointLight, pointLight.transform.position + Vector3.right * i * 10,Quaternion.identity);
                // With worldPositionStays false, the position passed to Instantiate becomes the
                // light's local position under hangarModelGO.
                li.transform.SetParent(hangarModelGO.transform,false);
                spawnedObject.Add(li.gameObject);
            }
        }
        else
        {
            pointLight.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Replaces the path's waypoints with one per ship: the first keeps the scene's original
    /// waypoint, and each later one sits 10 units right of it with a rightward tangent. It needs at
    /// least one ship and one existing waypoint.
    /// </summary>
    private void PrepareCamera()
    {
        cameraMoveQuantity = 1;

        // Starts on the first ship, matching the posicionActual of 0 set in Start.
        virtualCamera.m_PathPosition = 0;

        CinemachinePath.Waypoint[] newWaypoints = new CinemachinePath.Waypoint[ships.Length];
        newWaypoints[0] = path.m_Waypoints[0];

        for (int i = 1; i < ships.Length; i++)
        {
            CinemachinePath.Waypoint newWaypoint = new CinemachinePath.Waypoint();
            newWaypoint.position = path.m_Waypoints[0].position + Vector3.right * i * 10;
            newWaypoint.tangent = Vector3.right;

            newWaypoints[i] = newWaypoint;
        }

        path.m_Waypoints = newWaypoints;
    }

    [ContextMenu("Destruir naves")]
    public void TestDestroyNaves()
    {
        foreach (var item in spawnedObject)
        {
            Destroy(item);
        }
    }

    /// <summary>
    /// Editor helpers that step the selected hangar decoration level and respawn everything to show
    /// the change.
    /// </summary>
    [ContextMenu("AumentarUpgrade")]
    public void AumentarUpgrade()
    {
        Upgrade u = UpgradeEngine.Instance.GetUpgrade((int)Upgrade.UpgradeTypeID.HANGAR_DECORATION);

        u.MasLevelSelect();

        ActualizarUpgrades();
    }

    [ContextMenu("DisminuirUpgrade")]
    public void DisminuirUpgrade()
    {
        Upgrade u = UpgradeEngine.Instance.GetUpgrade((int)Upgrade.UpgradeTypeID.HANGAR_DECORATION);

        u.MenosLevelSelect();

        ActualizarUpgrades();
    }

    /// <summary>
    /// Spawn de los modelos que decoran el Hangar y se van actualizando según las upgrades realizadas
    /// </summary>
    public void SpawnDecoration()
    {
        // Places one copy of the selected decoration model per ship, starting at
        // decorationStartPoint and stepping 10 units to the right.
        hangarDecorationGO = upgradeManager.GetHangarDecorationModel();

        Vector3 spawnPoint = decorationStartPoint;
        Quaternion spawnRot = Quaternion.identity;

        foreach (Ship item in ships)
        {
            GameObject go = Instantiate(hangarDecorationGO, spawnPoint, spawnRot);
            go.transform.SetParent(hangarModelGO.transform, false);
            spawnedObject.Add(go);
            spawnPoint += Vector3.right * 10f;
        }
    }

    public void SpawnFX()
    {
        // The FX sits at a fixed offset from the first ship's position.
        Vector3 initialPositionFX = initialPosition + new Vector3(-0.15f, 0.5f, 0.4f);
        GameObject fxPrefab = upgradeManager.GetHangarFX();
        

        // When the current upgrade supplies no FX prefab, hangarFX is left unchanged.
        if (fxPrefab != null)
        {
            GameObject fx = Instantiate(fxPrefab, initialPositionFX, fxPrefab.transform.rotation);
            fx.transform.SetParent(hangarModelGO.transform, false);
            spawnedObject.Add(fx);

            hangarFX = fx;
        }
    }

    public void SpawnShips()
    {
        Vector3 spawnPoint = initialPosition;
        Quaternion spawnRot = Quaternion.identity;
        // Every ship model is turned 160 degrees around y.
        spawnRot.eulerAngles = new Vector3(0f, 160f, 0f);

        foreach (Ship item in ships)
        {
            GameObject go = Instantiate(upgradeManager.GetShipModel(item.id), spawnPoint, spawnRot);
            go.transform.SetParent(hangarModelGO.transform, false);
            // Each ship's factorEscala multiplies the prefab's own scale.
            go.transform.localScale = go.transform.localScale * item.factorEscala;
            spawnedObject.Add(go);
            spawnPoint += Vector3.right * 10;
        }
    }

    void EscalarHangar()
    {
        // Stretches the floor along x and the wall along z by the ship count n, and places each at
        // (x + n - 1) * 5; for example, x of 0 with 6 ships gives 25, midway between ships at 0
        // and 50.
        sueloHangarGO.transform.localScale = new Vector3(ships.Length, 1, 1);
        sueloHangarGO.transform.position = new Vector3((sueloHangarGO.transform.position.x + ships.Length - 1) * 5, sueloHangarGO.transform.position.y, sueloHangarGO.transform.position.z);

        paredHangarGO.transform.localScale = new Vector3(1, 1, ships.Length);
        paredHangarGO.transform.position = new Vector3((paredHangarGO.transform.position.x + ships.Length - 1) * 5, paredHangarGO.transform.position.y, paredHangarGO.transform.position.z);

        EscalarMateriales();
    }

    /// <summary>
    /// Each call multiplies the current tiling again, so repeated calls compound; Renderer.material
    /// returns this renderer's own material instance, so the shared asset is not changed.
    /// </summary>
    public void EscalarMateriales()
    {
        EscalarSuelo();
        EscalarPared();
    }

    public void EscalarSuelo()
    {
        Material material = sueloHangarGO.GetComponent<Renderer>().material;

        if (ships != null)
        {
            material.mainTextureScale = new Vector2(material.mainTextureScale.x * ships.Length, material.mainTextureScale.y);
        }
    }

    public void EscalarPared()
    {
        Material material = paredHangarGO.GetComponent<Renderer>().material;

        if (ships != null)
        {
            material.mainTextureScale = new Vector2(material.mainTextureScale.x, material.mainTextureScale.y * ships.Length);
        }
    }

    /// <summary>
    /// Destroys everything spawned so far, then rebuilds the FX, ships, decoration and lights for
    /// the current upgrade levels.
    /// </summary>
    public void ActualizarUpgrades()
    {
        // Destruimos las ships que haya
        if (spawnedObject.Count != 0)
        {
            foreach (GameObject item in spawnedObject)
            {
                Destroy(item);
            }

            //Iniciamos la lista de nuevo
            spawnedObject = new List<GameObject>();
        }

        // Respawneamos con el nuevo índice
        SpawnFX();
        SpawnShips();
        SpawnDecoration();
        PrepareLights();
    }
}
