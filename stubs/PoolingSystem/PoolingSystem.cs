// Stand-in for the Advanced Pooling System: a PoolingSystem in the scene holds the prefabs, and
// InstantiateAPS hands out an inactive pooled copy of the prefab with the given name (reactivated) or a
// new one; DestroyAPS deactivates such a copy and returns it to its pool (anything else is destroyed).
using System.Collections.Generic;
using UnityEngine;

public class PoolingSystem : MonoBehaviour
{
	static PoolingSystem instance;
	static readonly Dictionary<string, List<GameObject>> pools = new Dictionary<string, List<GameObject>>();
	static readonly Dictionary<GameObject, string> prefabNameOf = new Dictionary<GameObject, string>();
	/// <summary>The prefabs it can hand out, found by name.</summary>
	public List<GameObject> prefabs = new List<GameObject>();

	static PoolingSystem() { Engine.ResetHooks.Add(() => { pools.Clear(); prefabNameOf.Clear(); }); }

	public static PoolingSystem Instance => instance != null ? instance : instance = FindObjectOfType<PoolingSystem>();

	void Awake() { instance = this; }

	static List<GameObject> Pool(string name)
	{
		if (!pools.TryGetValue(name, out List<GameObject> pool)) pools[name] = pool = new List<GameObject>();
		pool.RemoveAll(g => g == null);
		return pool;
	}

	public GameObject InstantiateAPS(string name, Vector3 position, Quaternion rotation)
	{
		List<GameObject> pool = Pool(name);
		if (pool.Count > 0)
		{
			GameObject go = pool[pool.Count - 1];
			pool.RemoveAt(pool.Count - 1);
			go.transform.position = position;
			go.transform.rotation = rotation;
			go.SetActive(true);
			return go;
		}
		GameObject prefab = prefabs.Find(p => p != null && p.name == name);
		if (prefab == null) { Debug.LogWarning($"PoolingSystem: no prefab named {name}"); return null; }
		GameObject copy = Instantiate(prefab, position, rotation);
		prefabNameOf[copy] = name;
		return copy;
	}

	public static void DestroyAPS(GameObject go)
	{
		if (go == null) return;
		if (!prefabNameOf.TryGetValue(go, out string name)) { Destroy(go); return; }
		go.SetActive(false);
		List<GameObject> pool = Pool(name);
		if (!pool.Contains(go)) pool.Add(go);
	}
}
