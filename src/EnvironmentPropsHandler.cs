using UnityEngine;

public class EnvironmentPropsHandler : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
        
        
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    /// <summary>
    /// Hides these props only on Selected_Level 4 and 12 and shows them on all other levels.
    /// </summary>
    public void disableProps()
    {
        if (Constants.Selected_Level== 4 || Constants.Selected_Level == 12)
            this.gameObject.SetActive(false);
        else
            this.gameObject.SetActive(true);
    }
}
