/*
 * Hands a carried item from Giver to a living prisoner whose child DummyScript is tagged
 * "CarryItemReceiver" when that prisoner enters the trigger. The receiver is stunned, the giver
 * reacts, this item's mesh is hidden and the receiver is sent back. After 0.1 s, if the receiver
 * is still alive, it shows its own item and plays pickup. After 0.5 s this item is deactivated,
 * and enableItem turns it on again after a further 0.5 s.
 */
using UnityEngine;
using System.Collections;

public class ManageCarryItem : MonoBehaviour {

    public PrisonerBehaviour Giver;
    public GameObject CarryItem;

    private PrisonerBehaviour recieverPB;

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        recieverPB = other.GetComponent<PrisonerBehaviour>();

        DummyScript receiverDummy = other.gameObject.GetComponentInChildren<DummyScript>();
        // recieverPB is checked before its EnemyScript is read.
        if(receiverDummy && receiverDummy.tag.Equals("CarryItemReceiver") && recieverPB && recieverPB.GetComponent<EnemyScript>().currentHealth > 0)
        {
            recieverPB = other.GetComponent<PrisonerBehaviour>(); 
            recieverPB.animator.SetInteger("State", (int)FSM1.Stunned);
            Giver.InvokeGiverBehavior();
            StartCoroutine(enableItemInHand(recieverPB));
            CarryItem.GetComponent<MeshRenderer>().enabled = false;
            recieverPB.GoBack();
            // Invoke looks the method up by name, so renaming disableItem stops this call without
            // an error.
            Invoke("disableItem", 0.5f);
        }
    }

    // The receiver is handed in, since any collider entering in the meantime sets the field anew.
    IEnumerator enableItemInHand(PrisonerBehaviour recieverPB)
    {
        yield return new WaitForSeconds(0.1f);
        if(recieverPB && recieverPB.GetComponent<EnemyScript>().currentHealth > 0)
        {
            recieverPB.CarryItem.SetActive(true);
            recieverPB.animator.SetInteger("State", (int)FSM1.Pickup);
            // Disabling the receiver's dummy hides it from GetComponentInChildren, so the same
            // receiver can't trigger a second handover.
            recieverPB.GetComponentInChildren<DummyScript>().gameObject.SetActive(false);
        }
    }

    public void enableItem()
    {
        Invoke("enableItemAfterDelay", 0.5f);
    }

    public void enableItemAfterDelay()
    {
        CarryItem.SetActive(true);
    }
    public void disableItem()
    {
        CarryItem.SetActive(false);
    }
}
