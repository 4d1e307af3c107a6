using UnityEngine;

public class EnvSwitcher : MonoBehaviour {

    public bool isNightEnv;
	// Use this for initialization
	void Start () {

        // Chooses the lighting set once at start: environment 2 for night, otherwise environment
        // 1.
        if (isNightEnv)
        {
            FindObjectOfType<EnvironmentManager>().TurnOnEnvironment2();
        }else
        {
            FindObjectOfType<EnvironmentManager>().TurnOnEnvironment1();

        }
	}
	
	// Update is called once per frame
	void Update () {
	}
}
