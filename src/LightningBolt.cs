using UnityEngine;

public class LightningBolt : MonoBehaviour
{

	// Use this for initialization
	void Start()
	{
		Material m = GetComponent<Renderer>().material;
		// Reading material gives this renderer its own copy, so each bolt gets a separate random
		// seed.
		m.SetFloat("_StartSeed", Random.value * 1000.0f);
		GetComponent<Renderer>().material = m;
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}
}
