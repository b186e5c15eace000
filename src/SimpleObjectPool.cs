using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps returned objects inactive under the pool and hands them out again before making new
/// copies of the prefab.
/// </summary>
public class SimpleObjectPool : MonoBehaviour
{
	public GameObject prefab;

	private Stack<GameObject> inactiveInstances = new Stack<GameObject>();

	public GameObject GetObject ()
	{
		GameObject spawned = inactiveInstances.Count > 0 ? inactiveInstances.Pop() : Instantiate(prefab);
		spawned.SetActive(true);
		return spawned;
	}

	public void ReturnObject (GameObject toReturn)
	{
		toReturn.SetActive(false);
		toReturn.transform.SetParent(transform);
		inactiveInstances.Push(toReturn);
	}
}
