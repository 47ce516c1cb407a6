/*
 * Shows a dialog with a title, a description and either a single confirm button or a yes/no pair,
 * and passes clicks on to subscribers through three events. Start attaches one listener per
 * assigned button, and the back button raises the same event as the no button, so dismissing
 * counts as answering no. Each MostrarPopUp call activates the game object, fills the texts and
 * shows only the buttons its mode needs. canBeClosed is changed only by the yes/no display, so a
 * confirm-style display keeps whatever value the previous yes/no call left.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class GeneralPopUp : MonoBehaviour
{
    public Text title;
    public Text description;

    public Text okButtonText;
    public Text siButtonText;
    public Text noButtonText;

    public Button okButton;
    public Button siButton;
    public Button noButton;
    public Button backBtn;

    public Image backButton;

    /// <summary>
    /// Starts true and is rewritten only by MostrarSiNoPopUp, so it reflects the most recent yes/no
    /// display.
    /// </summary>
    bool canBeClosed = true;

    public event Action OnOkButton;

    public event Action OnNoButton;
    public event Action OnSiButton;

    // Use this for initialization
    void Start()
    {
        // Each listener checks for subscribers at click time, so handlers can be added or removed
        // after Start without touching the buttons again.
        if (okButton != null)
            okButton.onClick.AddListener(() =>
            {
                if (OnOkButton != null)
                    OnOkButton();
            });

        if (siButton != null)
            siButton.onClick.AddListener(() =>
            {
                if (OnSiButton != null)
                    OnSiButton();
            });

        if (noButton != null)
            noButton.onClick.AddListener(() =>
            {
                if (OnNoButton != null)
                    OnNoButton();
            });

        // Reuses OnNoButton, so a back press reaches the same handler as the no button.
        if (backBtn != null)
            backBtn.onClick.AddListener(() =>
            {
                if (OnNoButton != null)
                    OnNoButton();
            });
    }

    public bool CanBeClosed()
    {
        return canBeClosed;
    }

    public void MostrarPopUp(string _title, string _description)
    {
        gameObject.SetActive(true);
        title.text = _title;
        description.text = _description;
        if (okButton != null)
        {
            okButton.gameObject.SetActive(true);
        }
        if (siButton != null)
        {
            siButton.gameObject.SetActive(false);
        }
        if (noButton != null)
        {
            noButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Works like the two-argument overload but also relabels the ok button; okButtonText must be
    /// assigned whenever okButton is.
    /// </summary>
    public void MostrarPopUp(string _title, string _description, string textoBoton)
    {
        gameObject.SetActive(true);
        if (okButton != null)
            okButtonText.text = textoBoton;
        title.text = _title;
        description.text = _description;
        if (okButton != null)
        {
            okButton.gameObject.SetActive(true);
        }
        if (siButton != null)
        {
            siButton.gameObject.SetActive(false);
        }
        if (noButton != null)
        {
            noButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Always shows the back button, so the popup stays closable.
    /// </summary>
    public void MostrarSiNoPopUpConBackButton(string _title, string _description, string siTextoBoton, string noTextoBoton)
    {
        MostrarSiNoPopUp(_title, _description, siTextoBoton, noTextoBoton, true);
    }

    public void MostrarSiNoPopUp(string _title, string _description, string siTextoBoton, string noTextoBoton, bool backButtonActive)
    {
        gameObject.SetActive(true);
        // canBeClosed follows the back button's visibility, so callers can ask CanBeClosed before
        // dismissing.
        canBeClosed = backButtonActive;
        if(backButton != null)
            backButton.gameObject.SetActive(backButtonActive);
        if (okButton != null)
        {
            okButton.gameObject.SetActive(false);
        }
        if (siButton != null)
        {
            siButton.gameObject.SetActive(true);
        }
        if (noButton != null)
        {
            noButton.gameObject.SetActive(true);
        }
        // These labels are written whether or not their buttons are assigned, so both Text fields
        // must always be set.
        siButtonText.text = siTextoBoton;
        noButtonText.text = noTextoBoton;
        title.text = _title;
        description.text = _description;
    }
}
