/*
 * Tracks player health and death for a first-person player. DamageHealth subtracts damage,
 * refreshes the HUD health bar and flashes the HUD hit sprite. At zero or below, it swaps the
 * first-person camera and gun view for a tilted death camera and ends the game.
 * gameoverFunctionality marks the player dead, sets LMC.gameplayOver and raises OnGameOver, and
 * revive reverses each of these, restores full health and raises OnRevivePlayer. setDamage is a
 * separate damage route that goes through HealthManager.
 */
using UnityEngine;
using System.Collections;

public class PlayerScript : MonoBehaviour {

	/// <summary>
	/// Static events shared by all instances; each is raised only after a null check, so having no
	/// subscribers is fine.
	/// </summary>
	public static event System.Action OnGameOver;
	public static event System.Action OnRevivePlayer;

	const float DEATH_TWEEN_TIME = 1f;
    public MouseLook controlScript;
    const float MAX_HEALTH = 100;    
    public float MaxHealth = 100;
	bool isDead;
	bool isHitSpriteAnimating;

	public float playerCurrentHealth;

	float hitTweenTime = 0.1f;
	FPSController fpsController;

	public GameObject DummyfpsCameraForDeath;

	int randomizeFactor;

	void Start () {
		fpsController = GetComponent<FPSController> ();

		// Health starts from the Inspector-set MaxHealth, not from the MAX_HEALTH constant.
		playerCurrentHealth = MaxHealth;
    }

	IEnumerator ShakeCoroutine() 
	{
		yield return new WaitForSeconds(0.1f);
    }

	void updateStartingHealth() 
	{

	}

	public void onMovementComplete() 
	{
	}	
	// Update is called once per frame
	void Update () 
	{	
	}
    public void CalculateEnemyDirection(Transform target)
    {}

	private float AngleDir(Vector3 fwd, Vector3 targetDir, Vector3 up)
	{
		return 0;
	}

	void gameoverFunctionality() 
	{
        GameManager.Instance.hudScript.hitSprite.gameObject.SetActive(false);
        isDead = true;
		LMC.gameplayOver = true;
		if (OnGameOver != null)
			OnGameOver ();
	}

	public void revive()
	{
        GameManager.Instance.hudScript.hitSprite.gameObject.SetActive(true);
        isDead = false;
		playerCurrentHealth = MaxHealth;
		LMC.gameplayOver = false;
		Constants.isGameOver = false;
		// Restores the camera and gun view that DamageHealth swapped out at death.
		DummyfpsCameraForDeath.SetActive (false);
		fpsController.FPSCamera.gameObject.SetActive (true);
		fpsController.GunView.gameObject.SetActive (true);

		if (OnRevivePlayer != null)
			OnRevivePlayer ();


	}

	void loadLoadingScene() 
	{
	}

	void OnTriggerEnter(Collider collider)
	{
	}

	public void DamageHealth(float damage)
	{        
        // Random.Range with int bounds excludes the upper bound, so Range(0, 1) returns 0 and
        // damage is applied on every call.
        randomizeFactor = Random.Range(0, 1);
        if (randomizeFactor == 0)
        {
            playerCurrentHealth -= damage;
            GameManager.Instance.hudScript.updateHealthBar();
            animateHitEffect();
        }
        // The death camera takes the FPS camera's position, pitch and yaw, but with a roll of -50
        // degrees.
        if (playerCurrentHealth <= 0)
        {
            if(DummyfpsCameraForDeath)
            {
                DummyfpsCameraForDeath.transform.position = fpsController.FPSCamera.transform.position;
                DummyfpsCameraForDeath.transform.rotation = Quaternion.Euler(fpsController.FPSCamera.transform.rotation.eulerAngles.x, fpsController.FPSCamera.transform.rotation.eulerAngles.y, -50);
                fpsController.FPSCamera.gameObject.SetActive(false);
                DummyfpsCameraForDeath.SetActive(true);
                fpsController.GunView.gameObject.SetActive(false);
            }
            gameoverFunctionality();
        }
	}

    public void setDamage(float pDamage) 
	{
        // Hits after death are ignored. Health on this route lives in HealthManager, separate from
        // playerCurrentHealth.
        if (isDead) 
			return;
        HealthManager.DeductHealth (pDamage);
        if (HealthManager.HealthValue <= 0) 
		{
			gameoverFunctionality();
		}
    }

	public bool isPlayerDead() 
	{
		return isDead;
	}

	public void moveplayer(Transform moveTransForm,EnemySpawnManager spawn)
	{
	}
	
	public void directStart(Vector3 pos) {
	}
	
	private void moveToNewPosition() {
	}

	public string GetLast(string source, int tail_length){
		return source;
	}

	public string GetIst(string source, int head_length){
		return source;
	}

	public void updatePlayerDetails() 
	{
	}

	public void hideGuns() 
	{
	}

	void dFire()
	{

	}

    public void showGuns()
    {
    }

    public void onShowGunComplete()
    {
    }

    public void enableShield() 
	{
	}

	IEnumerator spinShield() 
	{
		yield return new WaitForSeconds(0);
    }

	IEnumerator disableShield() 
	{
		yield return new WaitForSeconds(0);
    }

	public void setHealth(float pValue) 
	{
    }

	public float getHealth() 
	{
		return 0;
	}

	/// <summary>
	/// A hit during a running flash stops the flash and hides the overlay instead of restarting it;
	/// the hit after that flashes again.
	/// </summary>
	void animateHitEffect() 
	{
		if (!isHitSpriteAnimating) 
		{
			onHitStart ();
		}
		else 
		{
			if(gameObject.activeInHierarchy)
				StopCoroutine("hitEffectRoutine");
            GameManager.Instance.hudScript.hitSprite.gameObject.SetActive(false);
            isHitSpriteAnimating = false;
        }
	}

	void onHitStart() 
	{
		isHitSpriteAnimating = true;
        GameManager.Instance.hudScript.hitSprite.gameObject.SetActive(true);
        // Unity cannot start a coroutine on an inactive GameObject, so in that case the sprite is
        // shown without the fade.
        if (gameObject.activeInHierarchy)
			StartCoroutine("hitEffectRoutine");
	}

	IEnumerator hitEffectRoutine() 
	{		
		yield return new WaitForSeconds(0);
		isHitSpriteAnimating = true;
        // Alpha is reset to 1 and then lowered by 0.05 per frame, so the fade takes about 20
        // frames before the 0.1 s hold and the hide.
        color = GameManager.Instance.hudScript.hitSprite.color;
        color.a = 1;
        GameManager.Instance.hudScript.hitSprite.color = color;

        GameManager.Instance.hudScript.hitSprite.gameObject.SetActive(true);
        while(GameManager.Instance.hudScript.hitSprite.color.a > 0)
        {
            color = GameManager.Instance.hudScript.hitSprite.color;
            color.a -= 0.05f;
            GameManager.Instance.hudScript.hitSprite.color = color;
            yield return new WaitForEndOfFrame();
        }
        yield return new WaitForSeconds(hitTweenTime);
        GameManager.Instance.hudScript.hitSprite.gameObject.SetActive(false);
        isHitSpriteAnimating = false;
	}

    /// <summary>
    /// Scratch colour reused by hitEffectRoutine.
    /// </summary>
    Color color;
	public void seeAtEnemy() 
	{
	}

	void onSeeAtEnemyEnd()
	{
	}

	public void OnZoom(bool isZoomIn, GameObject onCompleteTarget, string onCompleteAction) 
	{
    }

    IEnumerator DisableMesh(bool isZoomIn)
    {
        yield return new WaitForSeconds(0);
	}
}
