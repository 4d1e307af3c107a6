using UnityEngine;

/// <summary>
/// Marks the camera rig under the player's controls that GameManager keeps hold of; the shake
/// itself is CameraShake's.
/// </summary>
public class camerashake : MonoBehaviour
{
}
