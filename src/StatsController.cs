/*
 * Turns saved hangar upgrade levels into stat bonuses in Awake. For ids 0 to 4 the stat is the
 * level times its per-level sum, and id 5 stores the raw level as damageLevel. Running in Awake
 * makes the values ready before Start methods, such as UltimateController's, read them.
 */
using UnityEngine;

public class StatsController : MonoBehaviour 
{
    public float hpSum;
    public float ultimateChargeSum;
    public float moreMoneySum;
    public float moreExperienceSum;

    [HideInInspector]public float hp;
    [HideInInspector] public float ultimateCharge;
    [HideInInspector] public float moreMoney;
    [HideInInspector] public float moreExperience;
    [HideInInspector] public int damageLevel;
    public float speedSum = 0.2f;//original value is 0.2f

    [HideInInspector]public float speed = 1;

    public void Awake() 
    {
        foreach (HangarUpgrade upgrade in DataContainer.Instance.hangarUpgrades) 
        {
            switch (upgrade.id)
            {
                case (0):
                    // Example: level 3 with speedSum 0.2 gives 0.6, which replaces the default of
                    // 1. Without an id 0 entry, speed stays 1.
                    speed = upgrade.nivel.Value * speedSum;
                break;
                case (1):
                    hp = upgrade.nivel.Value * hpSum;
                break;
                case (2):
                    ultimateCharge = upgrade.nivel.Value * ultimateChargeSum;
                break;
                case (3):
                    moreMoney = upgrade.nivel.Value * moreMoneySum;
                break;
                case (4):
                    moreExperience = upgrade.nivel.Value * moreExperienceSum;
                break;
                case (5):
                    damageLevel = upgrade.nivel.Value;
                break;
            }
        }
    }

}
