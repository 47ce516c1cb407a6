/*
 * Reuses GameObjects built from one prefab. GetObject pops an idle instance, or instantiates a new
 * one tagged with a PooledObject that points back to this pool. ReturnObject parks tagged
 * instances back under the pool and destroys anything else. RepopulateObjects drops only the idle
 * instances, which lets a changed prefab take effect for later requests.
 */
using System.Collections.Generic;
using UnityEngine;

public class SimpleObjectPool : MonoBehaviour
{
	public GameObject prefab;
	public int objectsToCreate = 50;
	private Stack<GameObject> inactiveInstances = new Stack<GameObject>();


	public void RepopulateObjects()
	{
		foreach (GameObject instance in inactiveInstances)
		{
			Destroy(instance);
		}

		inactiveInstances.Clear();
	}

	public GameObject GetObject()
	{
		GameObject spawnedObject;

		if (inactiveInstances.Count > 0)
		{
			spawnedObject = inactiveInstances.Pop();
		}
		else
		{
			spawnedObject = GameObject.Instantiate<GameObject>(prefab);

			PooledObject po = spawnedObject.AddComponent<PooledObject>();
			po.pool = this;
		}

		// Handed-out objects are detached to the scene root and activated, whether new or reused.
		spawnedObject.transform.SetParent(null);

		spawnedObject.SetActive(true);

		return spawnedObject;
	}

	public void ReturnObject(GameObject toReturn)
	{
		PooledObject po = toReturn.GetComponent<PooledObject>();

		// Objects from another pool, or never pooled, are destroyed instead of stacked.
		if (po != null && po.pool == this)
		{
			toReturn.transform.SetParent(transform);
			toReturn.SetActive(false);
			inactiveInstances.Push(toReturn);
		}
		else
		{
			Destroy(toReturn);
		}
	}
}

/// <summary>
/// Marker that ties an instance to the pool that created it; ReturnObject checks it.
/// </summary>
public class PooledObject : MonoBehaviour
{
	public SimpleObjectPool pool;
}
