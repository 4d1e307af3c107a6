using System.Collections.Generic;
using UnityEngine;

public class MoveTowardsTarget : MonoBehaviour
{

    public GameObject targets;
    public int distanceFromTarget = 5;
    public int maxThreshold = 200;
    public int minThreshold = 100;

    List<Transform> childrens = new List<Transform>();
    Transform[] trans;
    UnityEngine.AI.NavMeshAgent agent;
    int index;

    // Use this for initialization
    void Start()
    {
        //FIND EVERY OBJECT INSIDE THE TARGETS GAME OBJECT AND GET ITS TRANSFORM AND PUT INTO AN ARRAY
        trans = targets.GetComponentsInChildren<Transform>();
        // GetComponentsInChildren also returns the parent's own transform, which is dropped only
        // if named exactly "Targets".
        foreach (Transform t in trans)
        {
            if (!t.name.Equals("Targets"))
            {
                childrens.Add(t);
            }

        }
        trans = childrens.ToArray();
        agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
        // An empty waypoint list makes Random.Range return 0 and indexing throws.
        index = Random.Range(0, trans.Length);
        agent.SetDestination(trans[index].position);
    }

    // Update is called once per frame
    void Update()
    {
        // Within distanceFromTarget a new random waypoint is picked, and it may repeat the current
        // one.
        if (Vector3.Distance(trans[index].position, transform.position) > distanceFromTarget)
        {
            return;
        }
        index = Random.Range(0, trans.Length);
        agent.SetDestination(trans[index].position);
    }
}
