/*
 * Shows one message at a time. MostrarToast stops any running toast, activates the object and
 * starts a coroutine. The coroutine fades the canvas group in, holds for showForSeconds, fades out
 * and deactivates the object.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ToastManager : MonoBehaviour
{
    public Text textoToast;
    public CanvasGroup canvasGroup;
    public Image background;
    public float showForSeconds = 3;
    /// <summary>
    /// Alpha change per frame, not per second, so at 0.005 each fade takes 200 frames however long
    /// they last.
    /// </summary>
    public float speed = 0.005f;
    Coroutine toastCourutine;
    // Start is called before the first frame update
    void Start()
    {

    }



    public void MostrarToast(string texto)
    {
        if (toastCourutine != null)
        {
            StopCoroutine(toastCourutine);
        }
        // Activated before StartCoroutine, because Unity cannot start a coroutine on an inactive
        // GameObject.
        gameObject.SetActive(true);
        textoToast.text = texto;
        toastCourutine = StartCoroutine("MostrarToastRutina");
    }
    public void SetUpgrade(Sprite imagen, Color color)
    {
        background.sprite = imagen;
        textoToast.color = color;
    }
    IEnumerator MostrarToastRutina()
    {
        canvasGroup.alpha = 0;
        while (canvasGroup.alpha < 1)
        {
            canvasGroup.alpha += speed;
            yield return null;
        }
        yield return new WaitForSeconds(showForSeconds);

        while (canvasGroup.alpha > 0)
        {
            canvasGroup.alpha -= speed;
            yield return null;
        }
        gameObject.SetActive(false);
    }
}
