/*
 * Swaps a UI image between the first two sprites of an array, once per interval, in a loop started
 * each time the component is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ImageChanger : MonoBehaviour
{
    public Image clickImage;

    public Sprite[] imageToChange;

    private void OnEnable()
    {
        StartCoroutine(ChangeImage());
    }

    int cont = 0;
    public float msBetweenImages = 2000;
    IEnumerator ChangeImage()
    {
        bool salir = false;
        while (!salir)
        {
            // Converts milliseconds to seconds, so the default 2000 gives a two-second wait.
            yield return new WaitForSeconds((msBetweenImages/1000));
            clickImage.sprite = imageToChange[cont];
            cont++;
            if (cont >= 2)
            {
                cont = 0;
            }
        }
    }
}
