/*
 * A floating popup. It lifts itself 0.2 units on spawn, then each frame faces the object named
 * "Camera" and rises move units per second until it is destroyed DeleteTime seconds after Start.
 */
using UnityEngine;

public class SpawnScore : MonoBehaviour
{
    [SerializeField] private float move = 1.0f;
    [SerializeField] private int DeleteTime;

    private GameObject Camera;
    private Transform cameraPos;
    void Start()
    {
        gameObject.transform.localPosition += new Vector3(0.0f, 0.2f, 0.0f);
        Destroy(gameObject, DeleteTime);
        Camera = GameObject.Find("Camera");
        cameraPos = Camera.transform;
    }
    void Update()
    {
        transform.LookAt(cameraPos);
        // LookAt aims the forward axis at the camera, and this half turn makes the object's back
        // face the camera instead.
        transform.Rotate(new Vector3(0, 180, 0));
        gameObject.transform.localPosition += new Vector3(0.0f, move * Time.deltaTime, 0.0f);
    }
}
