/*
 * Drives a PlayerShip whose weapon is a child EnergyField. While the weapon is enabled, the field
 * switches on for msDurationEnergy and off for a recharge time, over and over. Start turns upgrade
 * levels into radius, damage, recharge time and ultimate radius bonus and passes them to the
 * field. GestionarArma then flips the field each time the stored switch time passes. Power-ups and
 * the ultimate grow the field's radius, and losses of allied ships add damage.
 */
using UnityEngine;

public class Energy : PlayerShip {
	public float damage = 10f;
	public float damagePerLevel = 2f;
	public float radius=3f;
	public float radiusPerLevel=0.2f;
	public float radiusPerPowerUpLevel=0.2f;
	public float radiusUltimateToAdd = 0.2f;
	public float radiusUltimateToAddPerLevel = 0.2f;
	public float msDurationEnergy = 3000f;
	public float msRechargueTime = 1000f;
	public float msRechargueTimePerLevel = 200f;
	private float currentRadious;
	private float currentDamage;
	private float currentMsRechargueTime;
	private float currentUltimateRadious;
	

	private float baseDamage;

	private float nextTimeToSwitchWeapon;
	private bool isWeaponActive;
	bool shouldWeaponBeActive;

	EnergyField energyFieldWeapon;

	protected override void Awake ()
	{
		base.Awake ();
		energyFieldWeapon = GetComponentInChildren<EnergyField>();
	}

	protected override void Start ()
	{
		base.Start ();
		currentRadious = radius + radiusPerLevel * mejora1Level;
		currentDamage = damage + damagePerLevel * generalAttackLevel;
		// Each mejora2Level cuts 200 ms from the recharge; at level 2 the default 1000 ms becomes
		// 600 ms. From level 5 on, the off phase ends on the next frame.
		currentMsRechargueTime = msRechargueTime - msRechargueTimePerLevel * mejora2Level;
		currentUltimateRadious = radiusUltimateToAdd + radiusUltimateToAddPerLevel * ultimateLevel;
		baseDamage = currentDamage;
		energyFieldWeapon.SetDamage (currentDamage);
		energyFieldWeapon.SetRadious (currentRadious);
		nextTimeToSwitchWeapon = Time.timeSinceLevelLoad + currentMsRechargueTime / 1000;
	}

	protected override void Update ()
	{
		base.Update ();
		if(shouldWeaponBeActive)
			GestionarArma ();
	}

	public void GestionarArma()
	{
		if (Time.timeSinceLevelLoad >= nextTimeToSwitchWeapon) 
		{
			// The flag is flipped first and decides which half of the cycle starts; each half sets
			// the next switch time itself.
			isWeaponActive = !isWeaponActive;
			if(isWeaponActive)
			{
				ActivateEnergyWeapon();
			}
			else
			{
				DesactivateEnergyWeapon();
			}

		}
	}

	void OnDisable()
	{
        if(weaponAS!=null)
		    weaponAS.Stop();
	}

	public override void AumentarPotenciaPorFaltaDeNaves(int navesVivas)
	{
		base.AumentarPotenciaPorFaltaDeNaves (navesVivas);
		// Based on baseDamage and added cumulatively; e.g. 10 + 10*5/2 = 35 each call.
		float danoaSumado = baseDamage + baseDamage * 5f / navesVivas;
		currentDamage += danoaSumado;
		energyFieldWeapon.SetDamage (currentDamage);
	}
	public override void AumentarPotenciaPorMuerte(int navesVivas)
	{
		base.AumentarPotenciaPorMuerte(navesVivas);
		AumentarPotenciaPorFaltaDeNaves(navesVivas);
	}

	public override void AumentarPowerUpLevel()
	{
		base.AumentarPowerUpLevel ();
		// Grows the field directly by radiusPerPowerUpLevel per power-up; currentRadious is not
		// changed.
		energyFieldWeapon.AddRadious(radiusPerPowerUpLevel);

	}

	public override void ActivarUltimate()
	{
		base.ActivarUltimate ();
        energyFieldWeapon.AddRadious(currentUltimateRadious);
        // With the flag false and the switch time at 0, the next GestionarArma call flips to
        // active. That starts a full firing phase with the larger radius, as long as the weapon is
        // enabled.
        isWeaponActive = false;
		nextTimeToSwitchWeapon = 0;
	}
	public override void DesactivarUltimate()
	{
		base.DesactivarUltimate ();
        energyFieldWeapon.RemoveRadious(currentUltimateRadious);
	}

	public override void ActivarArma()
	{
        base.ActivarArma();
        shouldWeaponBeActive = true;
        // The field is switched on at once rather than waiting for the timer, and the cycle
        // continues from here.
        isWeaponActive = true;
        ActivateEnergyWeapon();
    }
    public override void DesactivarArma()
    {
        base.DesactivarArma();
        shouldWeaponBeActive = false;
        DesactivateEnergyWeapon();
    }

    private void ActivateEnergyWeapon()
    {
        nextTimeToSwitchWeapon = Time.timeSinceLevelLoad + msDurationEnergy / 1000;
        weaponAS.Play();
        energyFieldWeapon.gameObject.SetActive(true);
    }
    private void DesactivateEnergyWeapon()
    {
        energyFieldWeapon.gameObject.SetActive(false);
        nextTimeToSwitchWeapon = Time.timeSinceLevelLoad + currentMsRechargueTime / 1000;
        // The field's enemy list is cleared whenever the field is hidden.
        energyFieldWeapon.WipeEnemeyList();
        weaponAS.Stop();
    }
}
