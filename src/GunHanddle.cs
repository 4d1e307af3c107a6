using UnityEngine;

/// <summary>
/// The guns the player carries, one in hand: at the start the gun selected in the store, or the
/// gun a rewarded video lends for one mission. Each gun
/// of the store uses the model at its index, or the last model when there are fewer models.
/// </summary>
public class GunHanddle : MonoBehaviour
{
	public Gun[] Guns;
	/// <summary>The store's index of the gun in hand.</summary>
	public int GunIndex;
	public Gun CurrentGun;
	/// <summary>How far the gun is moved out of the scope's view while zoomed.</summary>
	public Vector3 ZoomOffset = new Vector3(0, -0.5f, 0);

	Vector3 restPosition;

	void Awake()
	{
		if (Guns == null || Guns.Length == 0)
			Guns = GetComponentsInChildren<Gun>(true);
		// A gun lent by a rewarded video is the one in the hands for this one mission.
		bool lent = Constants.GotGunFromRewardedVideo;
		Constants.GotGunFromRewardedVideo = false;
		SwitchGun(lent ? PreferenceManager.getSelectedSniperRewarded() : PreferenceManager.getSelectedGun());
	}

	/// <summary>Takes the next gun the player owns.</summary>
	public void SwitchGun()
	{
		int next = GunIndex;
		do
		{
			next = (next + 1) % SingeltonBase<LoadGunData>.Instance.GunDataList.Count;
		} while (!Constants.getIsGunUnLocked(next));
		SwitchGun(next);
	}

	/// <summary>Takes the store's gun gunIndex in hand, with a full clip.</summary>
	public void SwitchGun(int gunIndex)
	{
		GunIndex = gunIndex;
		int model = Mathf.Min(gunIndex, Guns.Length - 1);
		for (int i = 0; i < Guns.Length; i++)
			Guns[i].gameObject.SetActive(i == model);
		CurrentGun = Guns[model];
		restPosition = CurrentGun.transform.localPosition;
		CurrentGun.Load(gunIndex);
	}

	/// <summary>Moves the gun down out of the scope's view when zooming in, and back after.</summary>
	public void MoveGunOnZoom(bool zoomIn)
	{
		CurrentGun.transform.localPosition = zoomIn ? restPosition + ZoomOffset : restPosition;
	}
}
