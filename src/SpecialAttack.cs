/*
 * A special attack whose level is a CloudOnce CloudInt keyed by id. On enable it creates the value
 * and computes the cost, which is recalculated after every level change.
 * ComprobarUnlockHangarUpgrade compares the current area with areaToUnlockHangarUpgrade.
 */
using UnityEngine;
using CloudOnce;
[CreateAssetMenu(menuName = "ScriptableObjects/SpecialAttack")]
public class SpecialAttack : ScriptableObject {

    public int id;
    public int gamesToUnlock;
    public int areaToUnlockHangarUpgrade;
    public SpecialAttackController.PowerUpType tipo;
    public string nombre;

    [TextArea(3, 10)]
    public string descripcion;
    public int costeBase;
    public int maxLevel;

    [HideInInspector]
    public int coste;
    public CloudPrefs.CloudInt nivel;

    private void OnEnable()
    {
        nivel = new CloudPrefs.CloudInt("SpecialAttackCloud" + id, PersistenceType.Highest, 1, 1);
        CalcularCostes();
        Refrescar();
    }

    public bool ComprobarUnlockHangarUpgrade()
    {
        return SEngine.Instance.GetArea() >= areaToUnlockHangarUpgrade ? true : false;

    }

    public void Refrescar()
    {
    }


    public void ReiniciarNivel()
    {
        nivel.Reset();
        CalcularCostes();
    }


    public void AumentarNivel()
    {
        nivel.Value++;
        CalcularCostes();
    }

    public void CalcularCostes()
    {



        // From level 5 up, the cost is five times the base plus a quarter of base times level,
        // using integer division. A base of 100 at level 6 gives 500 + 600/4 = 650, while level 4
        // gives 400.
        if (nivel.Value >= 5)
        {
            int costeAMultiplicar = costeBase * 5;
            coste = costeAMultiplicar + (costeBase * nivel.Value) / 4;

        }
        else
        {
            coste = costeBase * (nivel.Value);
        }


    }

}
