/*
 * Fades this object's material alpha with its distance from the object named "Camera": fully clear
 * within hiddenDisanta, opaque beyond startDistance and linear between the two.
 */
using TMPro;
using UnityEngine;

public class FadeObject : MonoBehaviour {

    public float startDistance;  //透明にしないでおく距離
    public float hiddenDisanta; //見えなくする距離
    public GameObject came;
    private Renderer rend;

    void Start () {

        came = GameObject.Find("Camera");
        rend = this.GetComponent<Renderer>();
    }

    void Update () {
        float distance = Vector3.Distance(came.transform.position, transform.position);
        Color color = rend.material.color;
        
        if (distance <= hiddenDisanta) {

            color.a = 0f;

        } else if (distance <= startDistance &&  distance > hiddenDisanta) {

            // Example: hiddenDisanta 2, startDistance 6 and distance 4 give (4 - 2) / (6 - 2) =
            // 0.5.
            color.a = (distance - hiddenDisanta ) / (startDistance - hiddenDisanta);

        } else {

            color.a = 1f;
        }

        rend.material.color = color;
    }
}
