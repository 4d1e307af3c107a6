/*
 * Holds inspector-set cash cost tables for four gun upgrades, indexed by upgrade level; Start and
 * Update are empty.
 */
using UnityEngine;

public class UpgradePrices : MonoBehaviour {

    public int[] GunDamageCashCost;
    public int[] GunStabilityCashCost;
    public int[] GunZoomCashCost;
    public int[] GunClipSizeCashCost;

	// Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
    void Update ()
    {
	
	}

    public int GetDamageCost(int level)
    {
        // level is used directly as an index, so it must be 0 to length minus one or the array
        // access throws.
        return GunDamageCashCost[level];
    }
    public int GetStabilityCost(int level)
    {
        return GunStabilityCashCost[level];
    }
    public int GetZoomCost(int level)
    {
        return GunZoomCashCost[level];
    }
    public int GetClipSizeCost(int level)
    {
        return GunClipSizeCashCost[level];
    }
}
