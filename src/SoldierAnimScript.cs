using UnityEngine;

/// <summary>
/// Drives the Animator's "Anim" integer from the A_ state constants below.
/// </summary>
public class SoldierAnimScript :  MonoBehaviour {

	protected Animator animator;
	
	// constants used to represent various animation states
	public const int A_RUN			= 0;
	public const int A_IDLE			= 1;

	public const int A_FIRE_POSE	= 2;
	public const int A_FIRE			= 3;
	public const int A_SITIDLE		= 4;
	public const int A_DEATHSTANDING = 10;
	public const int A_DEATHSITTING= 11;
	protected int lastAnimState;

	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator>();

		animator.SetInteger("Anim",A_RUN);
	}

	public void setAnimState(int state){
		// Falls back to standing death when the soldier was running, since a running soldier is
		// not sitting.
		if(state == A_DEATHSITTING && lastAnimState == A_RUN){
			state = A_DEATHSTANDING;
		}
		
		animator.SetInteger("Anim",state);
		lastAnimState = state;
	}
	
	void OnEnable(){
		// Reset on enable so a reused soldier does not keep its previous state.
		lastAnimState = A_RUN;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
