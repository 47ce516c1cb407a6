/*
 * Damages enemies inside a trigger area, each at a fixed frame interval. Update advances a frame
 * counter for every enemy collider seen so far. OnTriggerStay adds new enemies at 0; when an
 * enemy's counter has reached framesBetweenDamage, it resets the counter and deals damage through
 * IDamageble on the collider or its parent. A hit marker follows the last enemy touched and hides
 * when that enemy leaves or is destroyed, and the radius scales the visual effect.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnergyField : Weapon
{
    public GameObject weaponFX;

    public GameObject hitFX;

    public int framesBetweenDamage = 20;

    /// <summary>
    /// Maps collider instance IDs to frames since that enemy was last damaged; entries for enemies
    /// that have left stay until WipeEnemeyList replaces the dictionary.
    /// </summary>
    private Dictionary<int, int> damageDictionary = new Dictionary<int, int>();

    private float damage;
    private float radius;

    private Collider lastColider;

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
        // The keys are copied first because writing values while enumerating the dictionary itself
        // would invalidate the enumerator.
        List<int> keys = new List<int>(damageDictionary.Keys);

        foreach (int lKey in keys)
        {
            int times = damageDictionary[lKey];
            times++;
            damageDictionary[lKey] = times;
        }

        // Unity's null check is also true for a destroyed collider, so the marker hides when the
        // last enemy hit dies.
        if (lastColider == null)
        {
            hitFX.SetActive(false);
        }
    }

    public void WipeEnemeyList()
    {
        damageDictionary = new Dictionary<int, int>();
    }

    private void ApplyRadious()
    {
        weaponFX.transform.localScale = Vector3.one * radius;
    }

    public void MoverHitMarkerToPoint(Vector3 point)
    {
        hitFX.transform.position = point;
    }

    public void OnTriggerStay(Collider other)
    {
        if (other.tag == "Enemy")
        {
            hitFX.SetActive(true);
            MoverHitMarkerToPoint(other.transform.position);
            lastColider = other;
            int insID = other.GetInstanceID();
            int times = 0;
            if (damageDictionary.ContainsKey(insID))
            {
                damageDictionary.TryGetValue(insID, out times);
            }
            else
            {
                damageDictionary.Add(insID, 0);
            }
            // With framesBetweenDamage 20, an enemy that enters is first damaged about 20 frames
            // later, then every 20 frames while it stays.
            if (times >= (framesBetweenDamage))
            {
                damageDictionary[insID] = 0;
                times = 0;

                IDamageble idamageable = other.GetComponent<IDamageble>();
                if (idamageable == null)
                {
                    idamageable = other.GetComponentInParent<IDamageble>();
                }

                if (idamageable != null)
                {
                    idamageable.OnTakeDamage(damage);
                }
            }
        }
    }

    public void OnTriggerExit(Collider other)
    {
        if (other.tag == "Enemy")
        {
            hitFX.SetActive(false);
        }
    }

    public void SetDamage(float damage)
    {
        this.damage = damage;
    }

    public void SetRadious(float radius)
    {
        this.radius = radius;
        ApplyRadious();
    }

    public void AddRadious(float radius)
    {
        this.radius += radius;
        ApplyRadious();
    }

    public void AddDamage(float damage)
    {
        this.damage += damage;
    }

    public void RemoveRadious(float radius)
    {
        this.radius -= radius;
        ApplyRadious();
    }

    public void RemoveDamage(float damage)
    {
        this.damage -= damage;
    }
}
