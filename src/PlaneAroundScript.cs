/*
 * Orbits the object around the one tagged Cube. Start snaps it to radius from that center. Each
 * frame, Update rotates it about axis at rotationSpeed degrees per second, adds a small yaw, then
 * eases it back toward radius at radiusSpeed units per second.
 */
using UnityEngine;

public class PlaneAroundScript : MonoBehaviour
{
    public Transform center;
    public Vector3 axis = Vector3.up;
    public float radius = 2.0f;
    public float radiusSpeed = 0.5f;
    public float rotationSpeed = 80.0f;
    public Vector3 desiredPosition;
    private GameObject cube;
    void Start()
    {
        cube = GameObject.FindWithTag("Cube");
        center = cube.transform;
        transform.position = (transform.position - center.position).normalized * radius + center.position;
        radius = 2.0f;//distance form center.postion
    }
    void Update()
    {
        transform.RotateAround(center.position, axis, rotationSpeed * Time.deltaTime);
        var myRot = transform.localEulerAngles;
        transform.localEulerAngles = new Vector3(myRot.x, myRot.y + (rotationSpeed * Time.deltaTime) / 360.0f, myRot.z);
        desiredPosition = (transform.position - center.position).normalized * radius + center.position;
        transform.position = Vector3.MoveTowards(transform.position, desiredPosition, Time.deltaTime * radiusSpeed);
    }
}
