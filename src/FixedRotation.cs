/*
 * Keeps the object at its Awake rotation by reapplying it each LateUpdate, after other updates
 * have run.
 */
using UnityEngine;

public class FixedRotation : MonoBehaviour
{
    private Quaternion rotation;
    void Awake()
    {
        rotation = transform.rotation;
    }

    void LateUpdate()
    {
        transform.rotation = rotation;
    }
}
