using UnityEngine;

/// <summary>
/// The muzzle under the player's camera, where the kill shot's bullet sets off from.
/// </summary>
public class Sniper3DCannonEmitPoint : MonoBehaviour
{
	public GameObject killShotBullet;

	public void SetCannonEmitPoint()
	{
		killShotBullet.transform.position = transform.position;
		killShotBullet.transform.rotation = transform.rotation;
	}
}
