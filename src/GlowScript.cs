using UnityEngine;

public class GlowScript : MonoBehaviour {

	tk2dSprite _Sprite; 

	// Use this for initialization
	void Start () {

		_Sprite = GetComponent<tk2dSprite>();
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (_Sprite)
        {
            // Alpha runs 0 to 1 and back every two seconds while the colour is kept.
            _Sprite.color = new Color(_Sprite.color.r, _Sprite.color.g, _Sprite.color.b, Mathf.PingPong(Time.time, 1));
        }
	}
}
