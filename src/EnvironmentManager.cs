/*
 * Keeps the environments, hurdles and lights alive across scene loads and switches between two
 * environments and two lights, always disabling the other one of a pair before enabling the chosen
 * one.
 */
using UnityEngine;

public class EnvironmentManager : MonoBehaviour {

    public GameObject Env1, Env2;

    public Transform environmentPosition;
    public GameObject EnvParent;
    public GameObject hurdles;
    public GameObject DefaultLight,EndlessLight;

	void Start () {
        DontDestroyOnLoad(gameObject);
	}

    /// <summary>
    /// Fires after each later scene load because Start marked this object persistent.
    /// </summary>
    void OnLevelWasLoaded(int level)
    {
        OnEnvironmentActivated();
    }

    public void OnEnvironmentActivated()
    {
    }


    public void TurnOnEnvironment1()
    {
        Env2.SetActive(false);
        Env1.SetActive(true);
    }
    public void TurnOnEnvironment2()
    {
        Env1.SetActive(false);
        Env2.SetActive(true);
    }

    public void enableEndlessLight()
    {
        DefaultLight.SetActive(false);
        EndlessLight.SetActive(true);
    }

    public void enableDefaultLight()
    {
        DefaultLight.SetActive(true);
        EndlessLight.SetActive(false);
    }

    public void disableHurdles()
    {
        hurdles.SetActive(false);
    }
}
