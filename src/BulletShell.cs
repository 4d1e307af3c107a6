using UnityEngine;

public class BulletShell : MonoBehaviour
{
    public float speed;
    public GameObject bulletShell;

    // Use this for initialization
    void Start()
    {
        // Start overwrites any inspector value with 130.
        speed = 130;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Bullet()
    {
        Transform shell = Instantiate(bulletShell.transform, transform.position, Quaternion.Euler(0, 90, 0));
        // The force follows this object's forward, not the shell's rotated axis.
        shell.gameObject.GetComponent<Rigidbody>().AddForce(transform.forward * speed);
    }
}
