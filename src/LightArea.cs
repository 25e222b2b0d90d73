/*
 * While a Player-tagged collider is inside this trigger, the object named "Directional Light"
 * takes the serialized r, g, b, a color.
 */
using UnityEngine;

public class LightArea : MonoBehaviour
{
    private Light light;
    [SerializeField] private float r;
    [SerializeField] private float g;
    [SerializeField] private float b;
    [SerializeField] private float a;
    void Start()
    {
        light = GameObject.Find("Directional Light").GetComponent<Light>();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            light.color = new Color(r, g, b, a);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            // Exit resets the light to opaque white, not to whatever color it had before entering.
            light.color = new Color(1, 1, 1, 1);
        }
    }
}
