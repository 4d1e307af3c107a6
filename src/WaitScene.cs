using UnityEngine;

public class WaitScene : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // Invoke finds the method by its name string, so renaming loadPlayScene breaks the load.
        Invoke("loadPlayScene",1f);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void loadPlayScene()
    {
       Application.LoadLevel("EnvironmentLoader1");
    }
}
