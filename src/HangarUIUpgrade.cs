/*
 * Applies the selected HANGAR_UI_COLOR upgrade level to hangar visuals: two MeshRenderer
 * materials, a header sprite and text, button sprites and labels, and the backBtns sprites.
 * AplicarUpgrades reads the level into hangarUIUpgradelevel and then calls the five Poner methods.
 * Each method maps that level to array indexes or on/off states through fixed thresholds.
 * PonerSuelo and PonerPared also call into the shared HangarShipsManager right after swapping a
 * material. Two ContextMenu methods change the selected level through the Upgrade object and
 * reapply everything, so levels can be stepped through from the inspector.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class HangarUIUpgrade : MonoBehaviour
{
    public Sprite[] spriteBtns, spriteBackBtn, spriteCabecera;
    public RectTransform textBtnStartPosition;
    public RectTransform textBtnEndPosition;
    public Color cabeceraTextColor, textoBotonColor;
    public Text cabeceraText;
    public TextMeshProUGUI cabeceraTextPro;
    public TextMeshProUGUI[] btntextosMejorados;
    public Text[] btnTextos, cabeceraTextos;
    public Image[] eButtons, backBtns;
    public Image eCabecera, eLeft, eRight, eBack;
    public Material[] sueloMat, paredMat;
    public MeshRenderer sueloMR, paredMR;
    public HangarShipsManager hangarUpgrade;
    int hangarUIUpgradelevel;

    void Start()
    {
        AplicarUpgrades();
    }

    /// <summary>
    /// ContextMenu puts this method in the component's inspector menu. It calls MasLevelSelect on
    /// the upgrade and then AplicarUpgrades, so the scene reflects the new selected level at once.
    /// </summary>
    [ContextMenu("TestSiguienteUpgrade")]
    public void TestSiguienteUpgrade()
    {
        Upgrade testUpgrade = UpgradeEngine.Instance.GetUpgrade((int)Upgrade.UpgradeTypeID.HANGAR_UI_COLOR);
        testUpgrade.MasLevelSelect();
        AplicarUpgrades();
    }
    [ContextMenu("TestAnteriorUpgrade")]
    public void TestAnteriorUpgrade()
    {
        Upgrade testUpgrade = UpgradeEngine.Instance.GetUpgrade((int)Upgrade.UpgradeTypeID.HANGAR_UI_COLOR);
        testUpgrade.MenosLevelSelect();
        AplicarUpgrades();
    }

    
    
    
    public void AplicarUpgrades()
    {
        // Read once here. Every Poner method below uses this stored value, so they must run after
        // it.
        hangarUIUpgradelevel = UpgradeEngine.Instance.GetUpgradeSelectedLevel((int)Upgrade.UpgradeTypeID.HANGAR_UI_COLOR);

        PonerSuelo();
        PonerPared();
        PonerCabecera();
        PonerBotones();
        PonerFlechas();
    }
  
    public void PonerFlechas()
    {
        int index = 0;

        // Every backBtns Image gets the same entry. Levels 0–5 use spriteBackBtn[0], levels 6–14
        // use [1], and 15 and up use [2].
        if (hangarUIUpgradelevel >= 15)
        {
            index = 2;
        }
        else if (hangarUIUpgradelevel >= 6)
        {
            index = 1;
        }
        foreach (Image i in backBtns)
        {
            i.sprite = spriteBackBtn[index];
        }
    }
    
    public void PonerSuelo()
    {
        int index = 0;

        if(hangarUIUpgradelevel >= 12)
        {
            index = 3;
        }
        else if(hangarUIUpgradelevel >= 10)
        {
            index = 2;
        }
        else if(hangarUIUpgradelevel >= 4)
        {
            index = 1;
        }

        sueloMR.material = sueloMat[index];
        // Called after every material assignment, even when the index is the same as before.
        hangarUpgrade.EscalarSuelo();
    }
    
    public void PonerPared()
    {
        int index = 0;

        if (hangarUIUpgradelevel >= 11)
        {
            index = 3;
        }
        else if (hangarUIUpgradelevel >= 9)
        {
            index = 2;
        }
        else if (hangarUIUpgradelevel >= 5)
        {
            index = 1;
        }

        paredMR.material = paredMat[index];
        hangarUpgrade.EscalarPared();
    }
    
    public void PonerCabecera()
    {
        int index = 0;
        // Highest threshold first. For example, level 8 fails 16 and 13 and passes 7, giving index
        // 2. Levels 0–2 all end at index 0, so spriteCabecera needs five entries.
        if (hangarUIUpgradelevel >= 16)
        {
            index = 4;
        }
        else if (hangarUIUpgradelevel >= 13)
        {
            index = 3;
        }
        else if (hangarUIUpgradelevel >= 7)
        {
            index = 2;
        }
        else if (hangarUIUpgradelevel >= 3)
        {
            index = 1;
        }
        else if (hangarUIUpgradelevel >= 1)
        {
            index = 0;
        }

        eCabecera.sprite = spriteCabecera[index];

        // Each branch turns one header text object on and the other off. The TextMeshPro one is
        // shown from level 18, and the Text one below that.
        if (hangarUIUpgradelevel >= 18)
        {
            cabeceraTextPro.gameObject.SetActive(true);
            cabeceraText.gameObject.SetActive(false);
        }
        else
        {
            cabeceraTextPro.gameObject.SetActive(false);
            cabeceraText.gameObject.SetActive(true);
        }

        // Header text color changes at level 7, the same level where the header sprite reaches
        // index 2.
        if (hangarUIUpgradelevel >= 7)
        {
            foreach (Text t in cabeceraTextos)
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
        // Sequential ifs, so the last match wins. Level 15 sets 1, then 2, then 3, and stops below
        // 17, so it ends at index 3. spriteBtns needs five entries.
        if (hangarUIUpgradelevel >= 2)
        {
            index = 1;
        }
        if (hangarUIUpgradelevel >= 8)
        {
            index = 2;
        }
        if (hangarUIUpgradelevel >= 14)
        {
            index = 3;
        }
        if (hangarUIUpgradelevel >= 17)
        {
            index = 4;
        }

        Sprite s;
        s = spriteBtns[index];
       
        foreach (Image image in eButtons)
        {
            image.sprite = s;
        }

        // From level 19 the TextMeshPro labels replace the Text labels. The Text labels are still
        // recolored and moved below even while hidden.
        if (hangarUIUpgradelevel < 19)
        {
            foreach (TextMeshProUGUI t in btntextosMejorados)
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

        if (hangarUIUpgradelevel < 8)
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

        // Indexes 0–3 are written directly, so btnTextos needs at least four entries. Labels move
        // to the end position at 17, the same level where spriteBtns reaches index 4.
        if (hangarUIUpgradelevel < 17)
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
   
    
}
