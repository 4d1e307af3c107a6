/*
 * Activates Boss SpawnAfterTime seconds after Constants.BeginPressed becomes true, checking every
 * 0.1 s. While enabled, it sets the boss's BossBehaviour panic flag on each HudScript.PlayerFire.
 */
using System.Collections;
using UnityEngine;

public class EnableBoss : MonoBehaviour
{
	public GameObject Boss;

	public float SpawnAfterTime = 8f;

	private IEnumerator Start()
	{
		while (!Constants.BeginPressed)
		{
			yield return new WaitForSeconds(0.1f);
		}

		StartCoroutine("SpawnBoss");
	}

	private void Update()
	{

	}

	private IEnumerator SpawnBoss()
	{
		yield return new WaitForSeconds(SpawnAfterTime);

		Boss.SetActive (true);
	}

	private void OnEnable()
	{
		HudScript.PlayerFire += PanicBoss;
	}

	private void OnDisable()
	{
		HudScript.PlayerFire -= PanicBoss;
	}

	private void PanicBoss()
	{
		Boss.GetComponent<BossBehaviour>().panic = true;
	}
}
