/*
 * Each frame, eases the local rotation toward the default angles plus the drag axis from
 * GameManager on x and y; z keeps its default.
 */
using UnityEngine;

public class WeaponSway : MonoBehaviour 
{
    public Vector3 defaultRotations;
    Quaternion targetRotation;
    Vector2 rotationAxis;
    public float speed = 3f;
    
    // Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        rotationAxis = GameManager.Instance.GetDragAxis();

        targetRotation = Quaternion.Euler (rotationAxis.x + defaultRotations.x, rotationAxis.y + defaultRotations.y, defaultRotations.z);
        // With speed 3 at 60 frames per second the factor is about 0.05, so each frame covers
        // roughly 5 percent of the remaining angle.
        transform.localRotation = Quaternion.Slerp (transform.localRotation, targetRotation, speed * Time.deltaTime);
	}
}
