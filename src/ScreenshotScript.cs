/*
 * Attaches no behavior: Start and Update are both empty.
 */
using UnityEngine;

public class ScreenshotScript : MonoBehaviour
{
    private int count = 0;
    private void Start()
    {
    }

    private void Update()
    {
    }
}
