using UnityEngine;
using UnityEngine.UI;

public class UGUISpriteGlowAnimation : MonoBehaviour {

	public float Animationtime=2;
	Image _image;
	public bool is_initialized;
	// Use this for initialization
	void Start () {
		_image=GetComponent<Image>();
		is_initialized = true;
	}
	
	float summation = 0;

	// Update is called once per frame
	void Update () {
	
		if (!is_initialized) return;
		
		
		// Alpha is the sine of the accumulated time. With Animationtime 2 at timeScale 1, one
		// cycle lasts π ≈ 3.14 s. The glow freezes when timeScale is 0.
		float alpha = Mathf.Sin(summation);
		
		summation += Time.deltaTime * Animationtime *Time.timeScale;
		
		_image.color = new Color(1,1,1,alpha);
	}
}
