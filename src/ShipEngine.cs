/*
 * Shows at most one of four engine objects based on the selected level of upgrade id 14. Level 2
 * shows engine1, 3 shows engine2, 4 shows engine3 and 5 shows engine4; any other level shows none,
 * because all four are hidden first.
 */
using UnityEngine;

public class ShipEngine : MonoBehaviour
{

    public GameObject engine1, engine2, engine3, engine4;
    // Use this for initialization
    void Start()
    {
        int nivelEngine = UpgradeEngine.Instance.GetUpgradeSelectedLevel(14);

        engine1.SetActive(false);
        engine2.SetActive(false);
        engine3.SetActive(false);
        engine4.SetActive(false);
        switch (nivelEngine)
        {
            case 2:
                engine1.SetActive(true);
                break;
            case 3:
                engine2.SetActive(true);
                break;
            case 4:
                engine3.SetActive(true);
                break;
            case 5:
                engine4.SetActive(true);
                break;
        }



    }


}
