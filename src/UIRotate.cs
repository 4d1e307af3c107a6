/*
 * Spins the object about its local Z axis at speed degrees per second.
 */
using UnityEngine;

public class UIRotate : MonoBehaviour {

    public float speed = 10;

    void Update()
    {
        transform.Rotate(0f, 0f, speed * Time.deltaTime);
    }

}
