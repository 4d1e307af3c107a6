// Stand-in for the ObjectPool kit's extension methods: a real pool per prefab of inactive copies made
// with Object.Instantiate. Spawn hands out a pooled copy (reactivated) or a new one; Recycle
// deactivates a spawned copy and returns it to its pool (anything else is destroyed). Also the kit's
// demo Bullet, which src/Turret.cs fires.
using System.Collections.Generic;
using UnityEngine;

public static class ObjectPoolExtensions
{
	static readonly Dictionary<GameObject, List<GameObject>> pools = new Dictionary<GameObject, List<GameObject>>();
	static readonly Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject>();

	static ObjectPoolExtensions() { Engine.ResetHooks.Add(() => { pools.Clear(); prefabOf.Clear(); }); }

	static List<GameObject> Pool(GameObject prefab)
	{
		if (!pools.TryGetValue(prefab, out List<GameObject> pool)) pools[prefab] = pool = new List<GameObject>();
		pool.RemoveAll(g => g == null);
		return pool;
	}

	/// <summary>Makes the pool of the prefab, whose component type is T (Spawn makes one when missing).</summary>
	public static void CreatePool<T>(Component prefab) where T : Component => Pool(prefab.gameObject);

	public static T Spawn<T>(this T prefab, Vector3 position) where T : Component => prefab.Spawn(position, Quaternion.identity);

	public static T Spawn<T>(this T prefab, Vector3 position, Quaternion rotation) where T : Component
	{
		List<GameObject> pool = Pool(prefab.gameObject);
		if (pool.Count == 0)
		{
			GameObject copy = Object.Instantiate(prefab.gameObject, position, rotation);
			prefabOf[copy] = prefab.gameObject;
			return copy.GetComponent<T>();
		}
		GameObject go = pool[pool.Count - 1];
		pool.RemoveAt(pool.Count - 1);
		go.transform.position = position;
		go.transform.rotation = rotation;
		go.SetActive(true);
		return go.GetComponent<T>();
	}

	public static void Recycle<T>(this T obj) where T : Component
	{
		GameObject go = obj.gameObject;
		if (!prefabOf.TryGetValue(go, out GameObject prefab)) { Object.Destroy(go); return; }
		go.SetActive(false);
		List<GameObject> pool = Pool(prefab);
		if (!pool.Contains(go)) pool.Add(go);
	}
}

/// <summary>The kit's demo bullet: flies forward, then spawns its explosion and recycles itself.</summary>
public class Bullet : MonoBehaviour
{
	public MonoBehaviour explosionPrefab;
	public float speed = 20, lifetime = 1;
	float age;

	void OnEnable() { age = 0; }

	void Update()
	{
		transform.position += transform.forward * speed * Time.deltaTime;
		if ((age += Time.deltaTime) < lifetime) return;
		if (explosionPrefab) explosionPrefab.Spawn(transform.position);
		this.Recycle();
	}
}
