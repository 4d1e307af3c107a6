using UnityEngine;

public class EnvironmentEnabler : MonoBehaviour {

    public GameObject Env;
    public GameObject Env1;
	// Use this for initialization
	void Start () {
        Env.SetActive(true);
        Env1.SetActive(true);
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
