using UnityEngine;

public class BulletSound : MonoBehaviour {

	public AudioSource _bulletSound;
	public float _multiplier = 1f;
	
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Pitch follows slow motion, so at timeScale 0.5 and multiplier 1 the sound plays at half
		// pitch.
		_bulletSound.pitch = _multiplier * Time.timeScale;
	}
	
	private void OnDisable()
	{
		if (_bulletSound)
		{
			_bulletSound.Stop();
		}
	}
}
