using UnityEngine;

/// <summary>
/// The scene's effects and rockets for the player's and enemies' shots: blood splats and rockets
/// come from their pools, shells and electric sparks are made and cleared as they are used.
/// </summary>
public class PoolHandler : MonoBehaviour
{
	public static PoolHandler Instance;

	public GameObject bulletExplode;
	public GameObject bulletHit;
	public GameObject shellPrefab;
	public GameObject electricEffectPrefab;
	public BloodSplatScript splatPrefab;
	public RocketScript rocketPrefab;

	void Awake()
	{
		Instance = this;
	}

	public RocketScript getRocket(Vector3 position)
	{
		return rocketPrefab.Spawn(position);
	}

	/// <summary>An empty shell thrown from the gun, cleared after 2 s.</summary>
	public void spawnShell(Vector3 position)
	{
		Destroy(Instantiate(shellPrefab, position, shellPrefab.transform.rotation), 2f);
	}

	/// <summary>A splat played at once where the bullet hit.</summary>
	public void showSplat(Vector3 position)
	{
		BloodSplatScript splat = CreateSplat(position);
		splat.gameObject.SetActive(true);
		splat.playSplat();
	}

	public BloodSplatScript CreateSplat(Vector3 position)
	{
		return splatPrefab.Spawn(position);
	}

	/// <summary>A spark for a robot hit, left inactive for the caller to place and start.</summary>
	public GameObject CreateElectricEffect(Vector3 position)
	{
		GameObject spark = Instantiate(electricEffectPrefab, position, Quaternion.identity);
		spark.SetActive(false);
		return spark;
	}
}
