/*
 * Spawns the hyperspeed effect prefab returned by the assigned UpgradeController as a child of
 * this object.
 */
using UnityEngine;

public class HyperSpeed : MonoBehaviour
{

    public UpgradeController upgradeController;
    // Use this for initialization
    void Start()
    {
        GameObject fx = upgradeController.GetFxHyperSpeed();
        Instantiate(fx, transform);
    }

}
