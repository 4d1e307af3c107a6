using UnityEngine;

/// <summary>
/// Scale effect of the older mission list's buttons; the list only declares a field of this type
/// and nothing calls it.
/// </summary>
public class ScaleAnimation : MonoBehaviour
{
}
