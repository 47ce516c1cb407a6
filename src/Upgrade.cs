/*
 * A menu upgrade with two CloudOnce values keyed by id: the highest level bought and the selected
 * level, which MasLevelSelect and MenosLevelSelect move between 1 and the level bought. Upgradear
 * raises the bought level up to maxLevel and selects it. Every change is written to disk through
 * DataManager. ComprobarUnlock sets the locked flag from the levels of the dependencies.
 */
using UnityEngine;
using CloudOnce;
using CloudOnce.Internal;

[CreateAssetMenu(menuName = "ScriptableObjects/Upgrade")]
public class Upgrade : ScriptableObject {

    [HideInInspector]
    public bool isLocked = true;
    public int id;
    public UpgradeType tipo;

    public enum UpgradeType
    {
        TIPO_GRAPHICS,
        TIPO_UI,
        TIPO_AUDIO,
        TIPO_FX
    }

    public enum UpgradeTypeID
    {
        RESTAURAR = 3,
        HANGAR_FX = 6,
        HIDE_TOAST = 7,
        HANGAR_DECORATION = 8,
        HANGAR_UI_COLOR = 9,
        HANGAR_SHIP_MODEL = 10,
        MODE_SELECT_UI = 17,
        POP_UP_UI = 18,
        SHIP_INFO_UI = 19,
        SHIP_LIST_UI = 20,
        UPGRADE_UI = 21,
        UPGRADE_SELECT_UI = 22,
        OPTION_UI = 23,
        COUNDOWN_CLIP = 39,
        MENU_CLIP = 40,
        RANDOM_MUSIC = 50,
        TEMA_MUSICA = 51,
        NAVES_EN_MENU = 52,
        PLAY_GAMES_UI = 61,
        PLANET_SELECT_UI = 64,
        LEVEL_SELECT_UI = 65,
        DAILY_UPGRADE_UI = 66
    }

    public string nombre;

    [TextArea(3, 10)]
    public string descripcion;
    public int maxLevel;
    public CloudPrefs.CloudInt nivel;
    public int[] dependenciaDe;
    public int rowPosition;
    public int columnPosition;

    private CloudPrefs.CloudInt nivelSelected;

    public int GetSelectedLeved()
    {
        return nivelSelected.Value;
    }

    private void OnEnable()
    {
        // Starts at level 1, which counts as not bought.
        nivel = new CloudPrefs.CloudInt("UpgradeCloud" + id, PersistenceType.Highest, 1);
        // The default for the selected level comes from the PlayerPrefs key "UpgradeSelect" plus
        // id, or is 1 when that key is missing.
        nivelSelected = new CloudPrefs.CloudInt("UpgradeCloudSelected" + id, PersistenceType.Latest, 
            PlayerPrefs.GetInt("UpgradeSelect" + id, 1));
        

    }

    public void ComprobarUnlock(int[] niveles)
    {
        // An empty dependency array unlocks the upgrade at once.
        if (niveles.Length == 0)
        {
            this.isLocked = false;
        }
        else
        {
            bool aDesbloquear = false;
            foreach(int nivel in niveles)
            {
                //Si una de sus dependencias esta en nivel 1 (sin comprar), se queda bloqueado
                if(nivel < 2)
                {
                    aDesbloquear = true;
                }
            }

            // The upgrade stays locked if any dependency is below level 2. Levels {3, 1} keep it
            // locked, while {2, 4} unlock it.
            isLocked = aDesbloquear;
        }
    }

    public void Upgradear()
    {
        if (nivel.Value < maxLevel)
        {
            nivel.Value++;
            // Buying a level also makes that level the selected one.
            nivelSelected.Value = nivel.Value;
            SaveNivelSelect();
            DataManager.SaveToDisk();
        }
    }

    public void MasLevelSelect()
    {
        // The selection cannot rise above the level bought.
        if(nivelSelected.Value < nivel.Value)
        {
            nivelSelected.Value++;
            SaveNivelSelect();
            
        }
    }

    public void MenosLevelSelect()
    {
        if(nivelSelected.Value > 1)
        {
            nivelSelected.Value--;
            SaveNivelSelect();
        }
    }

    private void SaveNivelSelect()
    {
        DataManager.SaveToDisk();
    }
}
