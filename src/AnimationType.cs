using UnityEngine;

public class AnimationType : MonoBehaviour {
	public enum Type{
		IDLE,
		DRINK,
		PHONE,
		WALK,
		SIT,
		TALK,
		LOOKAROUND
	}
	public Type animType;
	public enum transition{
		IDLE,
		WALK,
		RUN
	}
	public transition tranType;

	/// <summary>
	/// Seconds spent at this point. BossBehaviour times the end of sitting and phoning against it.
	/// </summary>
	public float stayTime=3;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
