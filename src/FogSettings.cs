using UnityEngine;

public class FogSettings : MonoBehaviour {

	public Color[] colors;
	public float endDistance;

	void Awake() {
		RenderSettings.fog = true;
		RenderSettings.fogMode = FogMode.Linear;
		RenderSettings.fogEndDistance = endDistance;
		// Random.Range with int arguments excludes the upper bound, so every entry can be picked.
		// An empty colors array throws.
		RenderSettings.fogColor = colors[Random.Range(0,colors.Length)];
	}

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {
	
	}

}
