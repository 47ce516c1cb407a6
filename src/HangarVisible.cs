/*
 * Shows the hangar extra-money ad holder 0.75 seconds after this object is enabled, and hides it
 * as soon as the object is disabled.
 */
using CloudOnce;
using UnityEngine;

public class HangarVisible : MonoBehaviour
{
	public MainUIAds mainUIAds;

	void OnEnable()
	{
		StartCoroutine(ShowAdCourutine(true));
	}

	void OnDisable()
	{
		mainUIAds.ShowHangarExtraMoneyAdHolder(false);
	}

	System.Collections.IEnumerator ShowAdCourutine(bool show)
	{
		yield return new WaitForSeconds(.75f);
		mainUIAds.ShowHangarExtraMoneyAdHolder(show);
	}
}
