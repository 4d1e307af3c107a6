using UnityEngine;

/// <summary>
/// On a soldier: spills a pool of blood under the body part it is given, which stays for the
/// given seconds.
/// </summary>
public class bloodSpillScript : MonoBehaviour
{
	public GameObject bloodPrefab;

	public void spillBlood(Transform bodyPart, float seconds)
	{
		if (bodyPart == null)
			return;
		GameObject blood = Instantiate(bloodPrefab, bodyPart.position, bloodPrefab.transform.rotation);
		Destroy(blood, seconds);
	}
}
