/*
 * Applies the selected level of upgrade id 3 to the main menu. It drives scene objects, the global
 * skybox, button and header sprites, and label colors and positions. AplicarUpgrades reads the
 * level into mainUIUpgradelevel and toggles the asteroids object. It then calls six Poner methods,
 * each of which compares the level with fixed thresholds. Two ContextMenu methods change the
 * selected level of the same id and reapply, so levels can be stepped through from the inspector.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MainUiUpgrade : MonoBehaviour
{
    public Sprite[] spriteBtns, spriteCabecera, spriteLogros, spriteLeaderBoard, spriteOptions;
    public RectTransform textBtnStartPosition;
    public RectTransform textBtnEndPosition;
    public Material[] skyboxes;
    public Color cabeceraTextColor, textoBotonColor;
    public Mesh[] shipMeshes;
    public TextMeshProUGUI[] btntextosMejorados;
    public Text[] btnTextos, cabeceraTextos;
    public MeshFilter[] meshes;
    public GameObject[] ships;
    public GameObject[] engines;
    public GameObject asteroids, planet, planetPrimero;
    public Image[] eButtons;
    public Image eCabecera, eLogros, eLeaderboard, eOptions;
    int mainUIUpgradelevel;

    void Start()
    {
        AplicarUpgrades();
    }

    [ContextMenu("TestSiguienteUpgrade")]
    public void TestSiguienteUpgrade()
    {
        // Uses the same literal id 3 as AplicarUpgrades, so the two must change together.
        Upgrade testUpgrade = UpgradeEngine.Instance.GetUpgrade(3);
        testUpgrade.MasLevelSelect();
        AplicarUpgrades();
    }
    [ContextMenu("TestAnteriorUpgrade")]
    public void TestAnteriorUpgrade()
    {
        Upgrade testUpgrade = UpgradeEngine.Instance.GetUpgrade(3);
        testUpgrade.MenosLevelSelect();
        AplicarUpgrades();
    }


    



    public void AplicarUpgrades()
    {
        mainUIUpgradelevel = UpgradeEngine.Instance.GetUpgradeSelectedLevel(3);

        // The asteroids object is shown from level 16 and hidden below it.
        if (mainUIUpgradelevel >= 16)
        {
            asteroids.SetActive(true);
        }
        else
        {
            asteroids.SetActive(false);
        }
        
        PonerNaves();
        PonerPlaneta();
        PonerBackground();
        PonerBotones();
        PonerBotonesDeAbajo();
        PonerCabecera();
    }

    public void PonerNaves()
    {
        // Below level 7 only the ships are hidden. The meshes and engines are not touched in that
        // case.
        if (mainUIUpgradelevel >= 7)
        {
            foreach (GameObject g in ships)
            {
                g.SetActive(true);
            }

            foreach (MeshFilter mf in meshes)
            {
                // Levels 7–10 use shipMeshes[0], and 11 and up use shipMeshes[1]. Assigning
                // sharedMesh points the filter at the mesh asset without a per-filter copy.
                if (mainUIUpgradelevel < 11)
                {
                    mf.sharedMesh = shipMeshes[0];
                }
                else
                {
                    mf.sharedMesh = shipMeshes[1];
                }
            }

            foreach (GameObject g in engines)
            {
                // Engines are active only from level 25.
                if (mainUIUpgradelevel < 25)
                {
                    g.SetActive(false);
                }
                else
                {
                    g.SetActive(true); 
                }
            }
        }
        else
        {
            foreach (GameObject g in ships)
            {
                g.SetActive(false);
            }           
        }
    }

    public void PonerPlaneta()
    {
        // Each branch sets both planet objects, so at most one is active: neither below 6,
        // planetPrimero for levels 6–17, and planet from 18.
        if(mainUIUpgradelevel >= 18)
        {
            planetPrimero.SetActive(false);
            planet.SetActive(true);
        }
        else if(mainUIUpgradelevel >= 6)
        {
            planet.SetActive(false);
            planetPrimero.SetActive(true);
        }
        else
        {
            planetPrimero.SetActive(false);
            planet.SetActive(false);
        }
    }

    public void PonerBackground()
    {
        
        if (mainUIUpgradelevel >= 22)
        {
            // RenderSettings.skybox is a scene-wide setting, not a property of this object.
            // skyboxes needs five entries. For example, level 11 fails 22 and 12 and takes the
            // level-10 branch, index 2.
            RenderSettings.skybox = skyboxes[4];
        }
        else if (mainUIUpgradelevel >= 12)
        {
            RenderSettings.skybox = skyboxes[3];
        }
        else if (mainUIUpgradelevel >= 10)
        {
            RenderSettings.skybox = skyboxes[2];
        }
        else if (mainUIUpgradelevel >= 2)
        {
            RenderSettings.skybox = skyboxes[1];
        }
        else
        {
            RenderSettings.skybox = skyboxes[0];
        }
    }

    public void PonerCabecera()
    {
        int index = 0;
        // Highest threshold first. For example, level 13 fails 21, 19 and 14 and passes 12, giving
        // index 3. spriteCabecera needs seven entries.
        if (mainUIUpgradelevel >= 21)
        {
            index = 6;
        }
        else if (mainUIUpgradelevel >= 19)
        {
            index = 5;
        }
        else if (mainUIUpgradelevel >= 14)
        {
            index = 4;
        }
        else if (mainUIUpgradelevel >= 12)
        {
            index = 3;
        }
        else if (mainUIUpgradelevel >= 9)
        {
            index = 2;
        }
        else if (mainUIUpgradelevel >= 3)
        {
            index = 1;
        }
        else if (mainUIUpgradelevel >= 1)
        {
            index = 0;
        }

        eCabecera.sprite = spriteCabecera[index];

        // Header text color switches at level 9, the level where the header sprite reaches index
        // 2.
        if (mainUIUpgradelevel >= 9)
        {
            foreach(Text t in cabeceraTextos)
            t.color = cabeceraTextColor;
        }
        else
        {
            foreach (Text t in cabeceraTextos)
                t.color = Color.black;
        }
        
    }

    public void PonerBotones()
    {
        int index = 0;
        // Sequential ifs, so the last match wins. Level 16 passes 4, 8, 13 and 15 and fails 17,
        // ending at index 4. spriteBtns needs six entries.
        if (mainUIUpgradelevel >= 4)
        {
            index = 1;
        }
        if (mainUIUpgradelevel >= 8)
        {
            index = 2;
        }
        if (mainUIUpgradelevel >= 13)
        {
            index = 3;
        }
        if (mainUIUpgradelevel >= 15)
        {
            index = 4;
        }
        if (mainUIUpgradelevel >= 17)
        {
            index = 5;
        }

        Sprite s;
        s = spriteBtns[index];

        foreach (Image image in eButtons)
        {
            image.sprite = s;
        }

        // From level 24 the TextMeshPro labels replace the Text labels. The hidden Text labels are
        // still recolored and moved below.
        if (mainUIUpgradelevel < 24)
        {
            foreach(TextMeshProUGUI t in btntextosMejorados)
            {
                t.gameObject.SetActive(false);
            }
            foreach (Text t in btnTextos)
            {
                t.gameObject.SetActive(true);
            }
        }
        else
        {
            foreach (TextMeshProUGUI t in btntextosMejorados)
            {
                t.gameObject.SetActive(true);
            }
            foreach (Text t in btnTextos)
            {
                t.gameObject.SetActive(false);
            }
        }

        if (mainUIUpgradelevel < 8)
        {
            foreach (Text t in btnTextos)
            {
                t.color = Color.black;
            }
        }
        else
        {
            foreach (Text t in btnTextos)
            {
                t.color = textoBotonColor;
            }
        }

        // btnTextos needs at least four entries. Labels move at level 15, the level where the
        // button sprite reaches index 4.
        if (mainUIUpgradelevel < 15)
        {
            
            btnTextos[0].rectTransform.anchoredPosition = textBtnStartPosition.anchoredPosition;
            btnTextos[1].rectTransform.anchoredPosition = textBtnStartPosition.anchoredPosition;
            btnTextos[2].rectTransform.anchoredPosition = textBtnStartPosition.anchoredPosition;
            btnTextos[3].rectTransform.anchoredPosition = textBtnStartPosition.anchoredPosition;
        }
        else
        {
            btnTextos[0].rectTransform.anchoredPosition = textBtnEndPosition.anchoredPosition;
            btnTextos[1].rectTransform.anchoredPosition = textBtnEndPosition.anchoredPosition;
            btnTextos[2].rectTransform.anchoredPosition = textBtnEndPosition.anchoredPosition;
            btnTextos[3].rectTransform.anchoredPosition = textBtnEndPosition.anchoredPosition;
        }

    }

    public void PonerBotonesDeAbajo()
    {
        int index = 0;

        // One index picks entries from all three arrays, so spriteLogros, spriteLeaderBoard and
        // spriteOptions must keep the same length and order. For example, level 21 passes 5 and 20
        // and fails 23, giving index 2.
        if (mainUIUpgradelevel >= 5)
        {
            index = 1;
        }
        if (mainUIUpgradelevel >= 20)
        {
            index = 2;
        }
        if (mainUIUpgradelevel >= 23)
        {
            index = 3;
        }
        if (mainUIUpgradelevel >= 26)
        {
            index = 4;
        }
        

        eLogros.sprite = spriteLogros[index];
        eLeaderboard.sprite = spriteLeaderBoard[index];
        eOptions.sprite = spriteOptions[index];
    }
}
