/*
 * Plays gameplay visual effects for hits, ship destruction and the ultimate ability. It picks a
 * simpler or richer variant by the selected level of upgrade id 38, read once in Start. Callers
 * report events and each method chooses the effect for the cached level; below an event's lowest
 * threshold nothing is shown. ultimateReady links the ultimate methods: UltimateCargada sets it,
 * UltimateUsado clears it, and the show/hide pair only acts while it is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameplayFXUpgrade : MonoBehaviour
{
    public GameObject ultimateCharguedFX;
    public GameObject ultimateUseFX;
    public GameObject hitFX;
    public GameObject shipExplosionFX;
    public GameObject explosionFX1;
    public Image ultimateCharguedFX1;
    public Image hitFX1;

    int upgradeLevel;
    bool ultimateReady;

    /// <summary>
    /// Amount added to or taken from the scale each frame in UltimateUsadoSinMejorar. It must be
    /// positive, or that animation never ends.
    /// </summary>
    public float scaleSpeed = 0.05f;

    // Start is called before the first frame update
    void Start()
    {
        upgradeLevel = UpgradeEngine.Instance.GetUpgradeSelectedLevel(38);
    }

    [ContextMenu("AddTestUpgrade")]
    public void TestAddUpgrade()
    {
        // Only changes the cached level; nothing is reapplied until the next event.
        upgradeLevel = upgradeLevel + 1;
    }

    [ContextMenu("LessTestUpgrade")]
    public void TestLessUpgrade()
    {
        upgradeLevel = upgradeLevel - 1;
    }

    [ContextMenu("Testhit")]
    public void GolpeRecibido()
    {
        if(upgradeLevel >= 8)
        {
            // Turning the effect off before turning it on re-enables it even when it is still
            // active from a previous hit, so its activation runs again.
            hitFX.SetActive(false);
            hitFX.SetActive(true);
        } else if(upgradeLevel >= 3)
        {
            // Levels 3–7 flash the image for two seconds. Each hit starts its own coroutine, so
            // with overlapping hits the first one to finish hides the image.
            StartCoroutine(ActivadoHitFx1());
        }
    }

    public void NaveDestruida() {
        if (upgradeLevel >= 9)
        {
            shipExplosionFX.SetActive(false);
            shipExplosionFX.SetActive(true);
        } else if(upgradeLevel >= 5)
        {
            explosionFX1.gameObject.SetActive(false);
            explosionFX1.gameObject.SetActive(true);
        }
    }

    public void QuitarEfectoUltiamteCargado()
    {
        // Lets a caller hide the charged effect temporarily without clearing ultimateReady, so
        // PonerEfectoUltimateCargado can bring it back.
        if (ultimateReady)
        {
            if (upgradeLevel >= 7)
            {
                ultimateCharguedFX.SetActive(false);
            }
            else if (upgradeLevel >= 2)
            {
                ultimateCharguedFX1.gameObject.SetActive(false);
            }
        }
    }

    public void PonerEfectoUltimateCargado() {
        if (ultimateReady)
        {
            if (upgradeLevel >= 7)
            {
                ultimateCharguedFX.SetActive(true);
            }
            else if (upgradeLevel >= 2)
            {
                ultimateCharguedFX1.gameObject.SetActive(true);
            }
        }
    }

    public void UltimateCargada() {
        if (upgradeLevel >= 7)
        {
            ultimateCharguedFX.SetActive(true);
        }
        else if (upgradeLevel >= 2)
        {
            ultimateCharguedFX1.gameObject.SetActive(true);
        }

        ultimateReady = true;
    }

    public void UltimateUsado()
    {
        // From level 6 both charged effects are hidden and the use effect is enabled; this class
        // does not disable ultimateUseFX again. Levels 4–5 animate the image instead, and below 4
        // it is simply hidden.
        if(upgradeLevel >= 6)
        {
            ultimateCharguedFX.SetActive(false);
            ultimateUseFX.SetActive(true);
            ultimateCharguedFX1.gameObject.SetActive(false);
        } else if(upgradeLevel >= 4)
        {
            StartCoroutine(UltimateUsadoSinMejorar());
        } else
        {
            ultimateCharguedFX1.gameObject.SetActive(false);
        }

        ultimateReady = false;
    }

    IEnumerator ActivadoHitFx1()
    {
        hitFX1.gameObject.SetActive(true);
        yield return new WaitForSeconds(2f);
        hitFX1.gameObject.SetActive(false);
    }

    IEnumerator UltimateUsadoSinMejorar()
    {
        // The animation is frame-based: with scaleSpeed 0.05 the image grows from 1 to about 2 in
        // roughly 20 frames, then shrinks to about 0 in roughly 40. Its length therefore depends
        // on frame rate.
        Vector3 escala = Vector3.one;
        ultimateCharguedFX1.transform.localScale = escala;
        float numero = 1;
        while(numero < 2)
        {
            numero = numero + scaleSpeed;
            escala = Vector3.one * numero;
            ultimateCharguedFX1.transform.localScale = escala;

            yield return null;
        }

        while (numero > 0)
        {
            numero = numero - scaleSpeed;
            escala = Vector3.one * numero;
            ultimateCharguedFX1.transform.localScale = escala;

            yield return null;
        }

        ultimateCharguedFX1.gameObject.SetActive(false);
        // Scale is restored to 1 after hiding, so the next charge shows at normal size.
        ultimateCharguedFX1.transform.localScale = Vector3.one;
    }
}
