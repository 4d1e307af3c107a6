/*
 * Each frame, pins the object to the end of the WayPoints path by calling iTween.PutOnPath at
 * percent 1.
 */
using UnityEngine;
using System.Collections;

public class F22Script : MonoBehaviour {

    public Transform[] WayPoints;

    IEnumerator Start ()
    {

        while (true)
        {
            iTween.PutOnPath(this.gameObject, WayPoints, 1f);
            yield return null;
        }
        

    }    

    void Update()
    {

    }
}
