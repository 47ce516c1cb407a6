using UnityEngine;

public class ComplexObjectPool : SimpleObjectPool
{
	public void SetObjectPool(GameObject prefab)
	{
		this.prefab = prefab;
	}

	public void RemoveAll()
	{
		// Only handed-out objects are active; idle ones already sit in the pool.
		foreach (PooledObject po in FindObjectsOfType<PooledObject>())
		{
			if (po.pool == this && po.gameObject.activeSelf)
			{
				ReturnObject(po.gameObject);
			}
		}
	}
}
