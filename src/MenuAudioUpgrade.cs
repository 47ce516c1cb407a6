/*
 * Returns audio clips chosen by upgrade levels that are read from UpgradeEngine with numeric ids.
 * Each getter reads the selected level at call time and returns the clip at level − 1, so level 1
 * maps to element 0. Each array needs as many clips as the highest level of its upgrade. Five
 * getters read id 39, so one level drives the three click arrays, backClickClip and lockedClip
 * together.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuAudioUpgrade : MonoBehaviour
{
    public AudioClip[] musicaClips, menuClick1Clip, menuClick2Clip, menuClick3Clip, backClickClip, buyActionClip, lockedClip, upgradeClip;
    public AudioClip[] transitionClips;

    public MenuAudioUpgrade() { }

    public AudioClip GetTransitionClip()
    {
        int index = UpgradeEngine.Instance.GetUpgradeSelectedLevel(52);
        // The level is expected to be at least 1. A level of 0 gives index −1, which throws
        // IndexOutOfRangeException.
        return transitionClips[index - 1];
    }
    public AudioClip GetMusicaClip()
    {
        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(40);

        return musicaClips[level - 1];
    }


    public AudioClip GetUpgradeClip()
    {
        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(51);

        return upgradeClip[level - 1];
    }
    public AudioClip GetLockedClip()
    {
        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(39);

        return lockedClip[level - 1];
    }
    public AudioClip GetBuyActionClip()
    {
        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(50);

        return buyActionClip[level - 1];
    }

    public AudioClip GetBackClickClip()
    {
        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(39);

        return backClickClip[level - 1];
    }
    public AudioClip GetMenuClick1Audio()
    {
        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(39);

        return menuClick1Clip[level - 1];
    }
    public AudioClip GetMenuClick2Audio()
    {
        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(39);

        return menuClick2Clip[level - 1];
    }
    public AudioClip GetMenuClick3Audio()
    {
        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(39);

        return menuClick3Clip[level - 1];
    }
}
