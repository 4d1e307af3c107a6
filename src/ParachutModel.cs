using UnityEngine;

/// <summary>
/// Marks a paratrooper's parachute, which is put away when the paratrooper lands.
/// </summary>
public class ParachutModel : MonoBehaviour
{
}
