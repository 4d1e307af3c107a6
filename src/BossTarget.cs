/*
 * Shows a HUD mark for one enemy. Start scales its tk2dSprite to 0.8, moves its parent under
 * HudScript's hudItems and finds an Eliminated child. Once the enemy IsDead, that child is shown
 * and pulses to double scale.
 */
using System;
using UnityEngine;

public class BossTarget : MonoBehaviour
{

	//  Used to show how the bosses are dead or not... nothing intelligence
	public EnemyScript Enemy;

	private Transform Eliminated;

	private bool hasAnimated;

	private void Start ()
	{
		GetComponent<tk2dSprite>().scale = new Vector3(0.8f, 0.8f, 0.8f);
		transform.parent.parent = UnityEngine.Object.FindObjectOfType<HudScript>().hudItems.transform;
		Eliminated = transform.Find("Eliminated");
	}
	
	private void Update ()
	{
		if (Eliminated && Enemy.IsDead)
		{
			Eliminated.gameObject.SetActive(true);
			Animate();
		}
	}

	private void Animate ()
	{
		if (!hasAnimated) {
			hasAnimated = true;
			LeanTween.scale (Eliminated.gameObject, Vector3.one * 2f, 0.5f).setLoopPingPong ().setRepeat (2);
		}
	}
}
