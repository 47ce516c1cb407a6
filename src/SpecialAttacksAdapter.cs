/*
 * Fills one row of the special attacks list and buys the attack's next level when triggered. It
 * keeps the attack passed to SetContent for the purchase method, and the list assigns the audio
 * and toast managers beforehand. Every Text field and the overlay must be assigned, because each
 * one is written without a check.
 */
using UnityEngine;
using UnityEngine.UI;
using CloudOnce;
using CloudOnce.Internal;

public class SpecialAttacksAdapter : MonoBehaviour {
    public Text titleText;
    public Text precioTxt;
    public Text levelTxt;
    public Text descripcionTxt;
    public Text bloqueadoTxt;

    public GameObject bloqueado;
    [HideInInspector]
    public MenuAudioManager menuAudioManager;
    [HideInInspector]
    public ToastManager toastManager;

    SpecialAttack specialAttack;

    //Setting content of each list element
    public void SetContent(SpecialAttack specialAttack)
    {
        titleText.text = specialAttack.nombre;
        precioTxt.text = specialAttack.coste + "$";
        // For example, level 1 of 3 shows "LVL 1/3".
        levelTxt.text = "LVL " + specialAttack.nivel.Value + "/" + specialAttack.maxLevel;
        descripcionTxt.text = specialAttack.descripcion;
        this.specialAttack = specialAttack;
        // The lock state is checked again on every SetContent, so it is updated after each
        // purchase redraw.
        if (!specialAttack.ComprobarUnlockHangarUpgrade())
        {
            bloqueado.SetActive(true);
            bloqueadoTxt.text = "Unlock at area " + specialAttack.areaToUnlockHangarUpgrade;
        }
        else
        {
            bloqueado.SetActive(false);
        }
    }

    /// <summary>
    /// Needs a level below maxLevel and money of at least the cost; here menuAudioManager must
    /// be set because it is not null-checked.
    /// </summary>
    public void UpgradearSpecialAttack()
    {
        if (specialAttack.maxLevel > specialAttack.nivel.Value)
            if (CloudVariables.Dinero >= specialAttack.coste)
            {
                // Same order as the hangar rows: deduct money, raise the level, redraw, refresh
                // the money display, then save.
                SEngine.Instance.DisminuirDinero(specialAttack.coste);
                specialAttack.AumentarNivel();
                SetContent(specialAttack);
                FindObjectOfType<HangarShipsManager>().ActualizarDinero();
                // Only a successful purchase reaches this save.
                DataManager.SaveToDisk();
                menuAudioManager.PlayBuyACtion();
            }
            else
            {
                menuAudioManager.PlayLockedClip();
                toastManager.MostrarToast("You don't have enough money");
            }
        else
        {
            menuAudioManager.PlayLockedClip();
            toastManager.MostrarToast("It is fully upgraded");
        }
    }
}
