/*
 * Aims a turret at the mouse cursor projected onto a horizontal plane through the turret, and
 * fires pooled bullets on left click.
 */
using UnityEngine;

public class Turret : MonoBehaviour {

	public Bullet bulletPrefab;
	public Transform gun;
	void Start() {
		// The bullet and explosion pools are created here, before any Spawn call in Update.
		ObjectPoolExtensions.CreatePool<Bullet> (bulletPrefab);
		ObjectPoolExtensions.CreatePool<Explosion> (bulletPrefab.explosionPrefab);
	}

	void Update () {
		Plane plane = new Plane(Vector3.up, transform.position);
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		
		float dist;
		if (plane.Raycast (ray, out dist)) {
			Vector3 target = ray.GetPoint (dist);
			
			Vector3 direction = Vector3.Normalize (target - transform.position);
			Quaternion rot = Quaternion.LookRotation (direction);
			transform.rotation = Quaternion.Lerp (transform.rotation, rot, 10 * Time.deltaTime);
			
			// Firing happens only on frames when the cursor ray meets the plane.
			if (Input.GetMouseButtonDown(0)) {
				bulletPrefab.Spawn(gun.position, gun.rotation);
			}
		}
	}
}
