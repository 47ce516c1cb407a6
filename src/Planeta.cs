/*
 * A planet that, when enabled, marks itself unlocked if the current area from SEngine is at least
 * areaToUnlock. Calling ComprobarUnlock again refreshes the flag.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObjects/Planeta")]
public class Planeta : ScriptableObject {

    public int id;
    public int posicion;
    public int areaToUnlock;
    public string nombre;

    [TextArea(3, 10)]
    public string descripcion;

    [HideInInspector]
    public bool isUnlocked = false;

    private void OnEnable()
    {
        ComprobarUnlock();
    }

    public void ComprobarUnlock()
    {

        isUnlocked = SEngine.Instance.GetArea() >= areaToUnlock ? true : false;
    }
}
