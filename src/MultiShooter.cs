/*
 * Spawns a beam shot and a quarter-scale wave at this object's pose, styled from its BeamParam,
 * aims the shot at a target found by the LaserTarget tag unless DontUseTarget is set, and spawns a
 * hit effect there.
 */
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
		
		if(target==null&&!DontUseTarget)
		{
			target = GameObject.FindGameObjectWithTag("LaserTarget").transform;
		}
	}
	
	void Update(){
	}
	
	public void ShootEffect(){
		// create new laser
		GameObject shot=Instantiate(Shot1,transform.position,transform.rotation);
		shot.GetComponent<BeamParam>().SetBeamParam(GetComponent<BeamParam>());
		// bp is cached here so that Impact can style the hit effect with the same settings.
		bp = GetComponent<BeamParam>();
		if(!DontUseTarget)
			shot.GetComponentInChildren<BeamLine>().targetTrans=target;
		else
			shot.GetComponentInChildren<BeamLine>().targetTrans=null;
		
		GameObject wave=Instantiate(Wave,transform.position,transform.rotation);
		wave.transform.localScale*=0.25f;
		wave.transform.Rotate(Vector3.left, 90f);
		wave.GetComponent<BeamWave>().col = GetComponent<BeamParam>().BeamColor;	
		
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
		// With no hit effect assigned, a shot leaves no impact.
		if(HitEffect == null)
			return;
		
		GameObject hit=Instantiate(HitEffect, pos, transform.rotation);
		if(bp)
		{
			hit.GetComponent<BeamParam>().SetBeamParam(bp);
		}
		
	}
}
