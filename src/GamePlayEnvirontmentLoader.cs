/*
 * Loads the named scene additively on Start. setEnvirontment, when run as a coroutine, waits one
 * fixed update and then copies this object's position, scale and rotation onto the object named
 * Environment.
 */
using UnityEngine;
using System.Collections;

public class GamePlayEnvirontmentLoader : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
        Application.LoadLevelAdditive("Dragon_simulator_New_Day");
        
	}

    IEnumerator setEnvirontment()
    {
        yield return new WaitForFixedUpdate();
        Transform newEnv = GameObject.Find("Environment").transform;

        newEnv.transform.position = this.gameObject.transform.position;
        newEnv.transform.localScale = this.gameObject.transform.localScale;
        newEnv.transform.rotation = this.gameObject.transform.rotation;
    }
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
