/*
 * Builds the player's fleet when the scene starts: it reads the saved slot ids, spawns one shield,
 * and places a ship for each filled slot in formation behind it, handing each prefab the scene
 * references it needs. Update turns taps into move orders, special-attack targets or a chosen
 * start position, depending on flags that other controllers set through the public methods. Hits
 * go to the shield, and each time its hp reaches zero the last living ship is destroyed, the
 * shield is refilled and the survivors are strengthened. The loops over living ships stop at
 * navesVivas.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CloudOnce;
using CloudOnce.CloudPrefs;

/// <summary>
/// The player's fleet: builds it from the saved slots, steers it by touch, takes the hits on the
/// shield and loses the last living ship each time the shield breaks.
/// </summary>
public class PlayerController : MonoBehaviour
{
    public UpgradeController upgradeController;
    public StatsController statsController;
    public GameController gameController;
    public GameAudio gameAudio;
    public GameplayFXUpgrade gameplayFXUpgrade;
    public GamePlayUIManager gamePlayUIManager;
    public SpecialAttackController specialAttackController;
    public Slider hpSlider;

    // Formation point of each ship behind the shield, by its place in the fleet.
    public Vector3[] offSets = new Vector3[]
    {
        new Vector3(0, 0, 3),
        new Vector3(3, 0, 5),
        new Vector3(-3, 0, 5),
        new Vector3(6, 0, 7),
        new Vector3(-6, 0, 7)
    };
    /// <summary>
    /// Stagger passed to MoveToPoint: ship i gets msDelayEntreNaves * i, so with 100 the third ship
    /// (i = 2) gets 200 while the shield gets 0.
    /// </summary>
    public float msDelayEntreNaves = 100;

    [HideInInspector] public int navesVivas;
    /// <summary>
    /// Power-ups taken this run; RestaurarPowerUps applies this many again to rebuilt ships.
    /// </summary>
    [HideInInspector] public int powerUpsCogidos;
    [HideInInspector] public bool shipsCanMove = true;
    /// <summary>
    /// Set when a tap picks the destination while choosing position; ActivateChoosePosition clears
    /// it.
    /// </summary>
    [HideInInspector] public bool haElegidoDestino;
    // Ships in slot order; the lost ship is always the last living one, so the first navesVivas
    // entries are the living ships.
    [HideInInspector] public PlayerShip[] playerShips = new PlayerShip[0];
    [HideInInspector] public PlayerShield playerShield;

    public event System.Action OnAllyShipDeath;

    private int[] idsNaves;
    private Vector3 destino;
    private bool inmune;
    private bool specialAttackActivo;
    private bool eligiendoPosicion;
    /// <summary>
    /// Frame on which Despausar ran; -1 matches no frame, so no tap is ignored before the first
    /// resume.
    /// </summary>
    private int frameDespausado = -1;

    private void Start()
    {
        CrearFlota();
    }

    private void Update()
    {
        // The tap that pressed the resume button is not an order for the fleet.
        if (Input.GetMouseButtonDown(0) && Time.frameCount != frameDespausado)
        {
            Vector3 punto = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Choosing a position accepts taps even while time is stopped.
            if (eligiendoPosicion)
            {
                MoverNaves(punto);
                haElegidoDestino = true;
            }
            // With time stopped (pause, popups, intros) only choosing a position takes taps.
            else if (Time.timeScale > 0)
            {
                // An active special attack takes the tap as its target, so the fleet does not move
                // meanwhile.
                if (specialAttackActivo)
                {
                    specialAttackController.InputRecibido(punto);
                }
                else if (shipsCanMove)
                {
                    MoverNaves(punto);
                }
            }
        }
    }

    private void CrearFlota()
    {
        // Five '|'-separated ship ids, one per formation slot, with -1 for an empty slot; the
        // default puts ship 0 in the first slot only.
        CloudString posicionNaves = new CloudString("PosicionNaves", PersistenceType.Latest, "0|-1|-1|-1|-1", "0|-1|-1|-1|-1");
        List<int> ids = new List<int>();
        // Empty slots are dropped and the ids are packed: "2|-1|4|-1|-1" gives ships 2 and 4 in
        // places 0 and 1, so ship 4 takes offSets[1]. A value that is not an integer makes
        // int.Parse throw.
        foreach (string valor in posicionNaves.Value.Split('|'))
        {
            int id = int.Parse(valor);
            if (id != -1)
            {
                ids.Add(id);
            }
        }
        idsNaves = ids.ToArray();
        // The shield and the formation are placed around the controller's own position.
        destino = transform.position;

        GameObject shieldPrefab = upgradeController.GetPlayerShieldGO();
        GameObject shieldGO = Instantiate(shieldPrefab, destino, shieldPrefab.transform.rotation);
        playerShield = shieldGO.GetComponent<PlayerShield>();
        // The prefab cannot point at scene objects, so they are handed over here, before its Start.
        playerShield.upgradeController = upgradeController;
        playerShield.hpSlider = hpSlider;
        playerShield.AddMaxHp(statsController.hp);
        playerShield.AddSpeed(statsController.speed);

        // The array is sized to the filled slots and stays that size; Revivir refills the same
        // entries.
        playerShips = new PlayerShip[idsNaves.Length];
        for (int i = 0; i < idsNaves.Length; i++)
        {
            playerShips[i] = CrearNave(i);
        }
        navesVivas = playerShips.Length;
        PonerImagenesHP();
    }

    private PlayerShip CrearNave(int indice)
    {
        int id = idsNaves[indice];
        GameObject prefab = GetPrefabNave(id);
        // The offsets have positive z and are subtracted, so the slot-1 ship starts at destino
        // minus (3, 0, 5), behind the shield.
        GameObject naveGO = Instantiate(prefab, destino - offSets[indice], prefab.transform.rotation);
        PlayerShip nave = naveGO.GetComponent<PlayerShip>();

        // Levels are read in the ship's Start, so they are set right after Instantiate.
        Ship datos = DataContainer.Instance.ships[id];
        nave.SetNiveles(datos.mejora1Level.Value, datos.mejora2Level.Value, datos.ultimateLevel.Value);
        nave.SetNivelAtaqueGeneral(statsController.damageLevel);
        nave.offSet = offSets[indice];
        nave.weaponAS = GetWeaponAS(id);
        nave.AddSpeed(statsController.speed);
        // Only Foxter ships get the missile prefab.
        if (nave is Foxter)
        {
            ((Foxter)nave).SetMissilePrefab(upgradeController.GetProjectileFoxter().GetComponent<BaseProjectile>());
        }
        // Weapons start off; ActivarArmas turns them on, as Revivir does for its rebuilt ships.
        nave.DesactivarArma();
        return nave;
    }

    private GameObject GetPrefabNave(int id)
    {
        // Any id that matches none of the listed cases gets the Falcot ship; GetWeaponAS uses the
        // same mapping, so each ship gets its own sound.
        switch (id)
        {
            case (int)HangarShipsManager.ShipID.BEAMER:
                return upgradeController.GetBeamerShip();
            case (int)HangarShipsManager.ShipID.BIGSHOOTS:
                return upgradeController.GetBigShootsShip();
            case (int)HangarShipsManager.ShipID.ENERGY:
                return upgradeController.GetEnergyShip();
            case (int)HangarShipsManager.ShipID.FOXTEER:
                return upgradeController.GetFoxterShip();
            case (int)HangarShipsManager.ShipID.MOONSIDE:
                return upgradeController.GetMoonSideShip();
            default:
                return upgradeController.GetFalcotShip();
        }
    }

    private AudioSource GetWeaponAS(int id)
    {
        switch (id)
        {
            case (int)HangarShipsManager.ShipID.BEAMER:
                return gameAudio.beamerAS;
            case (int)HangarShipsManager.ShipID.BIGSHOOTS:
                return gameAudio.bigShootsAS;
            case (int)HangarShipsManager.ShipID.ENERGY:
                return gameAudio.energyAS;
            case (int)HangarShipsManager.ShipID.FOXTEER:
                return gameAudio.foxterAS;
            case (int)HangarShipsManager.ShipID.MOONSIDE:
                return gameAudio.moonSideAS;
            default:
                return gameAudio.falcotAS;
        }
    }

    private void PonerImagenesHP()
    {
        // One sprite per formation slot; slots past the fleet's size stay null.
        Sprite[] sprites = new Sprite[5];
        for (int i = 0; i < idsNaves.Length; i++)
        {
            // Looks ships up by id as an index into DataContainer's array.
            sprites[i] = DataContainer.Instance.ships[idsNaves[i]].shipSprite;
        }
        gamePlayUIManager.PonerShipsHpImgs(sprites);
    }

    private void MoverNaves(Vector3 punto)
    {
        // destino is kept so that ships rebuilt by Revivir spawn in formation at the last ordered
        // point.
        destino = punto;
        for (int i = 0; i < navesVivas; i++)
        {
            playerShips[i].MoveToPoint(punto, msDelayEntreNaves * i);
        }
        // The shield moves at once with no delay, while the ships follow with their stagger.
        playerShield.MoveToPoint(punto, 0);
    }

    public PlayerShip GetFirstShip()
    {
        if (navesVivas > 0)
        {
            return playerShips[0];
        }
        return null;
    }

    public void SetInmune(bool inmune)
    {
        this.inmune = inmune;
    }

    public void AplicarDaño(float daño)
    {
        // While immune, or with no ships left, a hit does nothing: no effect, no sound and no
        // shield damage.
        if (inmune || navesVivas == 0)
        {
            return;
        }
        gameplayFXUpgrade.GolpeRecibido();
        gameAudio.getHitAS.Play();
        // A hit that brings the shield to zero or below costs exactly one ship, however much
        // damage went past zero.
        float hpRestante = playerShield.AplicarDaño(daño);
        if (hpRestante <= 0)
        {
            PerderNave();
        }
    }

    private void PerderNave()
    {
        // HPCanvasManager marks the image at navesVivas-1, so it is told before the count drops.
        if (OnAllyShipDeath != null)
        {
            OnAllyShipDeath();
        }
        // Ships are lost from the end: with 3 alive, navesVivas becomes 2 and playerShips[2] is
        // destroyed, leaving indices 0 and 1.
        navesVivas--;
        PlayerShip nave = playerShips[navesVivas];
        GameObject fx = upgradeController.GetFxAllyDead();
        Instantiate(fx, nave.transform.position, fx.transform.rotation);
        nave.MatarNave();
        Destroy(nave.gameObject);

        for (int i = 0; i < navesVivas; i++)
        {
            // Each survivor is told the new count, for example 2 after the third ship falls.
            playerShips[i].AumentarPotenciaPorMuerte(navesVivas);
        }
        gameplayFXUpgrade.NaveDestruida();
        gameAudio.allyDeath.Play();
        // The shield is refilled after each loss, so each ship costs a full shield bar.
        playerShield.FullHeal();

        if (navesVivas == 0)
        {
            // Losing the last ship hands the end of the run to GameController.
            gameController.IntentarAcabarJuego();
        }
    }

    public void Revivir()
    {
        // Only the destroyed slots, from navesVivas to the end, are rebuilt; living ships are kept
        // as they are.
        List<PlayerShip> nuevas = new List<PlayerShip>();
        for (int i = navesVivas; i < playerShips.Length; i++)
        {
            // CrearNave uses the slot's own id and offset, so each rebuilt ship goes back to its
            // place relative to destino.
            playerShips[i] = CrearNave(i);
            nuevas.Add(playerShips[i]);
        }
        navesVivas = playerShips.Length;
        playerShield.FullHeal();
        // Sprites are set again for every slot, so the hp images cover the whole fleet.
        PonerImagenesHP();
        // Runs after navesVivas is reset, so the rebuilt ships' weapons are turned on too.
        ActivarArmas();
        StartCoroutine(RestaurarPowerUps(nuevas));
    }

    /// <summary>
    /// Rebuilt ships get back the power-ups taken this run. It waits one frame because each ship's
    /// Start recomputes the values a power-up raises.
    /// </summary>
    private IEnumerator RestaurarPowerUps(List<PlayerShip> naves)
    {
        yield return null;
        foreach (PlayerShip nave in naves)
        {
            // The null check skips a ship destroyed during the one-frame wait.
            for (int i = 0; i < powerUpsCogidos && nave != null; i++)
            {
                nave.IntentarAumentarPowerUpLevel(false);
            }
        }
    }

    public void Despausar()
    {
        // Update ignores a tap made on this same frame.
        frameDespausado = Time.frameCount;
    }

    public void AumentarPowerUp()
    {
        powerUpsCogidos++;
        // EnemyController is told once per power-up, and not at all once every ship is capped.
        bool avisado = false;
        for (int i = 0; i < navesVivas; i++)
        {
            if (playerShips[i].IntentarAumentarPowerUpLevel(!avisado))
            {
                avisado = true;
            }
        }
    }

    public void AumentarVelocidadNaves(float velocidad)
    {
        for (int i = 0; i < navesVivas; i++)
        {
            playerShips[i].AddSpeed(velocidad);
        }
        // The shield gets the same speed, so it keeps pace with the fleet.
        playerShield.AddSpeed(velocidad);
    }

    public void ForzarMoverNavesAlPunto(Vector3 punto)
    {
        MoverNaves(punto);
    }

    public void MoverNavesAlOrigen()
    {
        // Sends the fleet back to the controller's position, the point where it spawned.
        MoverNaves(transform.position);
    }

    public void ActivarNavesFueraSA()
    {
        for (int i = 0; i < navesVivas; i++)
        {
            // Turns the living ships back on; entries past navesVivas are left as they are.
            playerShips[i].gameObject.SetActive(true);
        }
    }

    public void ActivarSpecialAttack()
    {
        specialAttackActivo = true;
    }

    public void DesActivarSpecialAttack()
    {
        specialAttackActivo = false;
    }

    public void ActivateChoosePosition()
    {
        // The flag is cleared first, so it only turns true on a tap made after choosing starts.
        haElegidoDestino = false;
        eligiendoPosicion = true;
        for (int i = 0; i < navesVivas; i++)
        {
            playerShips[i].ActivarChoosePosition();
        }
    }

    public void DesactivateChoosePosition()
    {
        eligiendoPosicion = false;
        for (int i = 0; i < navesVivas; i++)
        {
            playerShips[i].DesactivarChoosePosition();
        }
    }

    public void ActivarUltimate()
    {
        for (int i = 0; i < navesVivas; i++)
        {
            playerShips[i].ActivarUltimate();
        }
    }

    public void DesActivarUltimate()
    {
        for (int i = 0; i < navesVivas; i++)
        {
            playerShips[i].DesactivarUltimate();
        }
    }

    public void ActivarArmas()
    {
        for (int i = 0; i < navesVivas; i++)
        {
            playerShips[i].ActivarArma();
        }
    }

    public void DesactivarArmas()
    {
        for (int i = 0; i < navesVivas; i++)
        {
            playerShips[i].DesactivarArma();
        }
    }
}
