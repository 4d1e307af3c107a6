using UnityEngine;

/// <summary>
/// Marks the mission window's tutorial objects; the window keeps a reference to it and nothing
/// calls it.
/// </summary>
public class MissionsScreenTutorialManager : MonoBehaviour
{
}
