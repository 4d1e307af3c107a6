/*
 * Infantry variant of EnemyScript that handles step and fire sounds, gun recoil and the death
 * sequence. On death it either swaps the animated model for a ragdoll copy posed bone by bone or,
 * when no ragdoll prefab is set, plays the base death handling and spills blood three seconds
 * later. Blood is placed at the body part nearest to MouseLook's TransForBlood. Non-civilian kills
 * with a PrisonerBehaviour or isVehical set are counted and logged, and IsDead is set one second
 * after death begins.
 */
using UnityEngine;

public class EnemySoldierScript : EnemyScript {
	public GameObject coloredExplosion;
	public GameObject gunObject;
	Vector3 baseGunScale;
	public AudioSource fireSound;
    public AudioSource stepsSound;

    public GameObject HeadArea;

    public GameObject RagdollModel, OriginalModel;

    Vector3 ColoredExplosionHitPos;

    public Transform TransForBlood;
    bloodSpillScript spillScript;

    public void playStepSound()
    {
        Methods.playSound(stepsSound);
    }

    #region SPAWN_LOGIC
    public void onSoldierSpawnSAD(EnemyDO pData)
    {
        // Stops any fire sound still playing and re-enables the head area that death hides.
        fireSound.Stop();
        HeadArea.SetActive(true);
        onSpawn(pData, null);
    }

    public void onSoldierSpawnPAB(EnemyDO pData, Transform et)
    {
        fireSound.Stop();
        HeadArea.SetActive(true);
        onSpawn(pData, et);
    }
    #endregion

    #region ATTACK_LOGIC
    public override void OnStartingFire() 
	{
        stepsSound.Stop();
        // baseGunScale is captured here, so OnGunFired depends on OnStartingFire having run first.
        baseGunScale = gunObject.transform.localScale;
		if (animScript != null) {
			animScript.playAnim(ANIMATIONSTATES.Infantry.FIRE);			
		}
	}

	public override void OnGunFired() 
	{
		base.OnGunFired ();
        Methods.playSound(fireSound);
        gunObject.transform.localScale = new Vector3(baseGunScale.x * 0.7f, baseGunScale.y * 1.3f, baseGunScale.z);
		LeanTween.scale(gunObject, baseGunScale, 0.3f);
	}
    #endregion

    #region KILL_SEQUENCE
    public override void setColoredExplosionPosition(Vector3 pos) 
	{
		ColoredExplosionHitPos = pos;
	}

	public override void playDeathAnimation() 
	{
        fireSound.Stop();

        // With a ragdoll prefab, the base death handling runs only for bikers. Without one it
        // always runs, and blood waits 3 seconds.
        if (RagdollModel != null)
        {
            AnimateRagdoll();
            if (isBiker)
                base.playDeathAnimation();
        }
        else
        {
            Invoke("bloodSpill", 3);

            base.playDeathAnimation();
        }
        
        this.HeadArea.SetActive(false);        
        Constants.killBonus += Methods.getRandomNumber(5,7);
        if (!isCivilian)
        {
            // A missing PrisonerBehaviour converts to false, so only prisoners or objects with
            // isVehical set are counted.
            if (GetComponent<PrisonerBehaviour>() || isVehical)
            {
                Constants.kill_count_soldier++;
                if(Constants.LevelType != null)
                {
                    // The event text joins level type, mission and kill count with colons. For
                    // Survival the mission number is empty; otherwise it is Selected_Level - 1, so
                    // level 4 gives Mission3.
                    Constants.LogGAEvent(string.Format("{0}:Mission{1}:EnemyKilled{2}", Constants.LevelType, (Constants.LevelType.Equals(Sniper3DLevelWindow.LevelType.Survival.ToString())) ? string.Empty: ""+(Constants.Selected_Level-1), Constants.kill_count_soldier));
                }                
            }
        }        

        if (SoundManager.GetInstance() != null)
        {
        }
        if (animScript != null)
        {
            // Root motion lets the death clip move the body.
            animScript.getAnimator.applyRootMotion = true;
            animScript.playAnim(ANIMATIONSTATES.Infantry.DEATH);
        }
        // IsDead and IsAlive change one second later, not at once.
        Invoke("DeclareDead", 1);
    }

    void DeclareDead()
    {
		IsDead = true;
		IsAlive = false;
    }

    #endregion

    public void AnimateRagdoll()
    {
        // Bones of the original model are collected first so they can be matched by name against
        // the ragdoll's.
        Transform[] trans = OriginalModel.GetComponentsInChildren<Transform>();

        GameObject Ragdoll = Instantiate(RagdollModel, OriginalModel.transform.position, Quaternion.identity);
        Ragdoll.transform.parent = OriginalModel.transform.parent;

        Transform[] transR = Ragdoll.GetComponentsInChildren<Transform>();


        // When Selected_Level - 1 is 1, 3 or 9, the gun stays parented to the soldier. Otherwise
        // it moves up to the soldier's grandparent and, if it has a Rigidbody, falls under
        // gravity.
        if (Constants.Selected_Level - 1 != 1 && Constants.Selected_Level - 1 != 3 && Constants.Selected_Level - 1 != 9)
        {
            if (gunObject)
            {
                gunObject.transform.parent = this.transform.parent.parent;
                if (gunObject.GetComponent<Rigidbody>())
                {
                    gunObject.GetComponent<Rigidbody>().isKinematic = false;
                    gunObject.GetComponent<Rigidbody>().useGravity = true;
                }
            }
        }
        

        Ragdoll.transform.position = OriginalModel.transform.position;
        Ragdoll.transform.rotation = OriginalModel.transform.rotation;

        // Copies the pose onto each ragdoll bone whose name matches an original bone. Every pair
        // is compared, and if names repeat, the last match wins.
        foreach (Transform a in trans)
        {
            foreach (Transform b in transR)
            {
                if (a.name.Equals(b.name))
                {
                    b.position = a.position;
                    b.rotation = a.rotation;
                }
            }
        }

        // Hiding the original leaves the ragdoll as the only visible body.
        OriginalModel.SetActive(false);

        Methods.playSound(deathSound);
        spillScript = GetComponent<bloodSpillScript>();
        // Blood is spilled 0.1 s later, and the soldier object is destroyed after 100 s.
        Invoke("bloodSpill", 0.1f);
        FindObjectOfType<MouseLook>().PerformRaycast(Ragdoll);
        Invoke("TimedDestroy", 100);
    }

    private void bloodSpill()
    {
        // minDist starts at 1000, so parts that far or farther are ignored. If none qualify, or
        // TransForBlood is null, the field's earlier value is used as the spill point.
        float minDist = 1000;
        Transform nearestTransform = TransForBlood;
        spillScript = GetComponent<bloodSpillScript>();
        TransForBlood = FindObjectOfType<MouseLook>().TransForBlood;
        if (RagdollModel)
        {
            Rigidbody[] rbs = GetComponentsInChildren<Rigidbody>();
            foreach (Rigidbody rb in rbs)
            {
                // Skips this object's own Rigidbody and keeps the child body closest to
                // TransForBlood.
                if (rb != GetComponent<Rigidbody>() && TransForBlood && Vector3.Distance(rb.transform.position, TransForBlood.position) < minDist)
                {
                    nearestTransform = rb.transform;
                    minDist = Vector3.Distance(rb.transform.position, TransForBlood.position);
                }
            }
            if (spillScript != null)
            {
                spillScript.spillBlood(nearestTransform, 2f);
            }
        }
        else
        {
            if (spillScript != null)
            {
                // Without a ragdoll, searches the original model's transforms except this object's
                // own transform.
                Transform[] trans = OriginalModel.GetComponentsInChildren<Transform>();
                foreach (Transform t in trans)
                {
                    if (t != this.transform && TransForBlood && Vector3.Distance(t.position, TransForBlood.position) < minDist)
                    {
                        nearestTransform = t;
                        minDist = Vector3.Distance(t.position, TransForBlood.position);
                    }
                }
                spillScript.spillBlood(nearestTransform, 2f);
            }
        }
    }

    void TimedDestroy()
    {
        Destroy(this.gameObject);
    }
}
