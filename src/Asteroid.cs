/*
 * Drifts an enemy asteroid and spins it each frame unless it is frozen. On Start it rolls a type,
 * which tints its material and scales incoming damage before the base Enemy handles it.
 */
using UnityEngine;

public class Asteroid : Enemy
{
  public float speed = 1f;
  public float angleSpeed = 1f;

  
  public Color strongEnemy;
  public Color weakEnemy;
  public Color invencibleEnemy;

  Material asteroidMaterial;

  int tipoAsteroide;

  protected override void Start()
  {
    base.Start();

    // Type 0 default, so 26% of rolls (70..95) and 4% (96..99) pick colours; type 3 is never
    // chosen here.
    tipoAsteroide = 0;
    asteroidMaterial = gameObject.GetComponentInChildren<MeshRenderer>().material;

    int rand = Random.Range(0, 100);
    if (rand > 95)
    {
      tipoAsteroide = 1;
      asteroidMaterial.SetColor("_ColorTint", strongEnemy);
    } 
    else if (rand > 70)
    {
      tipoAsteroide = 2;
      asteroidMaterial.SetColor("_ColorTint", weakEnemy);
    }
  }

  protected override void Update()
  {
    base.Update();

    if (!congelado )
    {
      float rapidezDesplazamiento = speed * Time.deltaTime;
      // The move is in world space, so the spin applied below never bends the path; speed is in
      // units per second.
      transform.Translate(Vector3.back * rapidezDesplazamiento, Space.World);

      float angle = angleSpeed * Time.deltaTime;
      transform.Rotate(angle, angle, angle);
    }
  }

  public override void OnTakeDamage(float damage)
  {
    float calculatedDamage = damage;
    // Type 1 halves damage (10 becomes 5), type 2 doubles it (10 becomes 20) and type 3 cancels
    // it.
    if (tipoAsteroide == 1)
    {
      calculatedDamage = damage / 2f;
    }
    if (tipoAsteroide == 2)
    {
      calculatedDamage = damage * 2;
    }
    if (tipoAsteroide == 3)
    {
      calculatedDamage = 0f;
    }

    base.OnTakeDamage(calculatedDamage);
  }
}
