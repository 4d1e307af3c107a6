using UnityEngine;

/// <summary>
/// A place a panicked boss runs to, with the pose it takes there and how long it stays.
/// </summary>
public class HidePoint : MonoBehaviour
{
	public enum Type { DUCK, IDLE, CROUCHAIM, STANDAIM }

	public Type animType;
	public float stayTime = 3;
}
