/*
 * Recycles the splat object recycleTime seconds after playSplat is called.
 */
using UnityEngine;

public class BloodSplatScript : MonoBehaviour {

    public float recycleTime;

    public void playSplat()
    {
        Invoke("recycleSplat", recycleTime);
    }

    void recycleSplat()
    {
        this.Recycle();
    }
	
}
