using UnityEngine;

/// <summary>
/// The base of the UI transition components (TransitionRotate, TransitionScale), so a screen can
/// hold and find its transitions as one kind. Each transition runs itself from its own fields.
/// </summary>
public abstract class BaseTween : MonoBehaviour
{
}
