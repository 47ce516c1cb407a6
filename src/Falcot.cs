/*
 * Configures a PlayerShip whose firing is done by a Gun component on the same object. Start turns
 * upgrade levels into the gun's damage, projectile speed, and normal and ultimate intervals. The
 * overrides pass power-ups, the ultimate and ship losses on to the gun.
 */
using UnityEngine;
using CloudOnce;

public class Falcot : PlayerShip {
	public int damage=10;
	public int damagePerLevel = 2;
	public float shootVelocity = 5f;
	public float shootVelocityPerLevel = 5f;
	public float msBetweenShots = 2000;
	public float msBetweenShotsUltimate = 2000;
	public float msBetweenShotsPerLevel = 100;
	public float msBetweenShotsPerLevelUltimate = 100;
	protected int totalDamage;
	protected int baseDamage;
	private Gun gun;
	protected override void Awake ()
	{
		base.Awake ();
		gun = GetComponent<Gun>();
		// The Gun is also stored in the inherited weapon field.
		weapon = gun;
	}
	protected override void Start ()
	{
		base.Start ();
		totalDamage = damage + generalAttackLevel * damagePerLevel;
		baseDamage = totalDamage;
		gun.SetDamage (totalDamage);
		gun.SetShootSpeed (shootVelocity + shootVelocityPerLevel * mejora1Level);
		// For example, mejora2Level 3 gives 2000 - 300 = 1700 ms between shots.
		gun.SetAttackSpeed (msBetweenShots - mejora2Level * msBetweenShotsPerLevel);
		gun.SetAttackSpeedUltimate (msBetweenShotsUltimate - msBetweenShotsPerLevelUltimate * ultimateLevel);
	}
	protected override void Update ()
	{
		base.Update ();
	}
	public override void AumentarPotenciaPorFaltaDeNaves(int navesVivas)
	{
		base.AumentarPotenciaPorFaltaDeNaves (navesVivas);
		// Integer math recomputed from baseDamage. With damage 10 and 4 ships alive, 10 + 50/4 =
		// 22, so the gun gets baseDamage + 22.
		int danoaSumado = damage + damage * 5 / navesVivas;
		totalDamage = baseDamage + danoaSumado;
		gun.SetDamage (totalDamage);
	}
	public override void AumentarPotenciaPorMuerte(int navesVivas)
	{
		base.AumentarPotenciaPorMuerte(navesVivas);
		AumentarPotenciaPorFaltaDeNaves(navesVivas);
	}
	public override void AumentarPowerUpLevel()
	{
		base.AumentarPowerUpLevel ();
		gun.AumentarLevelPowerUp ();
	}
	public override void ActivarUltimate()
	{
		base.ActivarUltimate ();
		gun.ActivarUltimate ();
	}
	public override void DesactivarUltimate()
	{
		base.DesactivarUltimate ();
		gun.DesActivarUltimate ();
	}
}
