/*
 * Spins an object about its z axis after playAnim and recycles it once lifeTime seconds have
 * passed since that call.
 */
using UnityEngine;
using System.Collections;

public class DestroyBullet : MonoBehaviour
{

    private float creationTime;
    public int lifeTime = 1;

    void Start()
    {
    }

    public void playAnim()
    {
        creationTime = Time.time;
        transform.eulerAngles = Vector3.zero;
        StartCoroutine(animRoutine());
    }

    IEnumerator animRoutine()
    {
        while (true)
        {
            // 1000 degrees per second, scaled by frame time.
            transform.Rotate(0, 0, 1000 * Time.deltaTime);
            if (Time.time > creationTime + lifeTime)
            {
                this.Recycle();
            }
            yield return null;
        }
    }
}
