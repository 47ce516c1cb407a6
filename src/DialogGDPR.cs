using UnityEngine;

/// <summary>
/// Privacy policy dialog: shown on a first run until accepted, then only when Options opens it.
/// The acceptance is kept in PlayerPrefs.
/// </summary>
public class DialogGDPR : MonoBehaviour
{
    public event System.Action OnGDPRAccepted;

    private bool abiertoDesdeOpciones;

    void Start()
    {
        if (HanAceptadoPoliticaPrivacidad() && !abiertoDesdeOpciones)
        {
            gameObject.SetActive(false);
        }
    }

    public bool HanAceptadoPoliticaPrivacidad()
    {
        return PlayerPrefs.GetInt("PoliticaPrivacidadAceptada", 0) == 1;
    }

    public void MostrarPoliticaDePrivacidadDialog()
    {
        abiertoDesdeOpciones = true;
        gameObject.SetActive(true);
    }

    public void AceptarPoliticaPrivacidad()
    {
        PlayerPrefs.SetInt("PoliticaPrivacidadAceptada", 1);
        PlayerPrefs.Save();
        gameObject.SetActive(false);
        if (OnGDPRAccepted != null)
            OnGDPRAccepted();
    }
}
