using UnityEngine;
using System.Collections;

public class CivilianBehavior : MonoBehaviour {
	public Transform Path;

	private  AnimationType[] _BehaviorPath;

	private EnemyScript _EnemyScript;

	// Use this for initialization
	void Start () {
		// Path must be assigned, because its AnimationType children are read once at Start.
		_BehaviorPath = Path.GetComponentsInChildren<AnimationType>();
		_EnemyScript = GetComponent<EnemyScript>();
	}
	
	// Update is called once per frame
	void Update () {

	}

	private IEnumerator StartBehavior()
	{
		int Index = 0;
		yield return null;
	}

	
}
