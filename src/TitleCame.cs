/*
 * Each frame turns this object to face the serialized Camera object.
 */
using UnityEngine;

public class TitleCame : MonoBehaviour
{
    [SerializeField] private GameObject Camera;
    private Transform Came;
    void Update()
    {
        Came = Camera.GetComponent<Transform>();
        transform.LookAt(Came);
    }
}
