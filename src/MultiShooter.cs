using UnityEngine;

public class MultiShooter : MonoBehaviour
{	
	public GameObject Shot1;
	public GameObject Shot2;
	public GameObject Wave;
	public bool DontUseTarget;
	public Transform target;
	public GameObject HitEffect;
	private GameObject NowShot;
	public BeamParam bp;
	
	void Start () {
		NowShot=null;
		
		// Only fills an empty target when targeting is on, so a target set in the Inspector is
		// kept and DontUseTarget leaves it null.
		if(target==null&&!DontUseTarget)
		{
			target = GameObject.FindGameObjectWithTag("LaserTarget").transform;
		}
	}
	
	void Update(){
	}
	
	public void ShootEffect(){
		// create new laser
		GameObject go=(GameObject)Instantiate(Shot1,transform.position,transform.rotation);
		go.GetComponent<BeamParam>().SetBeamParam(GetComponent<BeamParam>());
		bp = GetComponent<BeamParam>();
		// With DontUseTarget set, the beam gets no target and no hit effect spawns.
		if(!DontUseTarget)
			go.GetComponentInChildren<BeamLine>().targetTrans=target;
		else
			go.GetComponentInChildren<BeamLine>().targetTrans=null;
		
		GameObject go2=(GameObject)Instantiate(Wave,transform.position,transform.rotation);
		// The ring starts at a quarter of its prefab scale; a scale of 4 becomes 1.
		go2.transform.localScale*=0.25f;
		go2.transform.Rotate(Vector3.left, 90f);
		go2.GetComponent<BeamWave>().col = GetComponent<BeamParam>().BeamColor;	
		
		if(!DontUseTarget)
		{
			Impact(target.position);
		}
		
		if(SoundManager.GetInstance() != null)
		{
			
		}
	}	
	
	void Impact(Vector3 pos)
	{
		if(HitEffect == null)
			return;
		
		GameObject go=(GameObject)Instantiate(HitEffect, pos, transform.rotation);
		// The hit effect keeps its prefab settings unless a BeamParam is stored in bp.
		if(bp)
		{
			go.GetComponent<BeamParam>().SetBeamParam(bp);
		}
		
	}
}
