/*
 * A purchasable hangar upgrade whose level is kept in a CloudOnce CloudInt keyed by its id. On
 * enable it creates that value, checks whether the current area reaches areaToUnlock, and computes
 * the cost. AumentarNivel and ReiniciarNivel recompute the cost after they change the level.
 */
using UnityEngine;
using CloudOnce;

[CreateAssetMenu(menuName = "ScriptableObjects/HangarUpgrade")]
public class HangarUpgrade : ScriptableObject {

    public int id;
    public int areaToUnlock;
    public string nombre;

    [TextArea(3, 10)]
    public string descripcion;

    public int costeBase;
    public int aumentoDePrecioPorNivel;

    [HideInInspector]
    public int coste;

    public CloudPrefs.CloudInt nivel;

    public int maxLevel;

    [HideInInspector]
    public bool isUnlocked = false;

    private void OnEnable()
    {
        nivel = new CloudPrefs.CloudInt("HangarUpgradeCloud" + id, PersistenceType.Highest, 1, 1);
        Refrescar();
    }

    public void ComprobarUnlock()
    {

        isUnlocked = SEngine.Instance.GetArea() >= areaToUnlock ? true : false;
    }

    public void Refrescar()
    {
        ComprobarUnlock();


        CalcularCostes();
    }

    public void AumentarNivel()
    {
        nivel.Value++;
        CalcularCostes();
    }

    public void ReiniciarNivel()
    {
        nivel.Reset();
        CalcularCostes();
    }

    public void CalcularCostes()
    {
        // The cost is linear in level. A base of 100 with 20 per level gives 140 at level 2.
        coste = costeBase + aumentoDePrecioPorNivel * (nivel.Value);
    }
}
