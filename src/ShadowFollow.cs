using UnityEngine;

public class ShadowFollow : MonoBehaviour
{
    private Transform FollowShadowRotation;
    public Animator Shadow;
    public Animator Source;
    private float scaleX;

    // Use this for initialization
    void Start()
    {
        // Needs an object tagged AbsoluteShadowDirection, otherwise Start throws.
        FollowShadowRotation = GameObject.FindGameObjectWithTag("AbsoluteShadowDirection").transform;
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if (FollowShadowRotation)
        {
            // Every shadow copies one shared world rotation.
            transform.rotation = FollowShadowRotation.rotation;
            Shadow.SetInteger("State", Source.GetInteger("State"));
            // The sign of scaleX flips the shadow's horizontal scale to match which way the source
            // faces.
            scaleX = Vector3.Cross(Source.transform.right, Shadow.transform.up).y;
            // Keeps the size at least 0.5 and keeps the sign. Example: 0.2 becomes 0.5, -0.1
            // becomes -0.5, 0.8 stays, and 0 becomes 0.5.
            if (scaleX < 0)
            {
                if (scaleX > -0.5f)
                    scaleX = -0.5f;
            }
            else if (scaleX < 0.5f)
                scaleX = 0.5f;
            Shadow.transform.localScale = new Vector3(scaleX, Shadow.transform.localScale.y, Shadow.transform.localScale.z);
        }
    }
}
