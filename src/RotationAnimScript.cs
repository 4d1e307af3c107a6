/*
 * Spins the object one full turn about y every two seconds, looping.
 */
using UnityEngine;

public class RotationAnimScript : MonoBehaviour
{
    private void Awake()
    {
        LeanTween.rotateY(gameObject, 360, 2f).setLoopClamp();
    }
}
