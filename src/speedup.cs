/*
 * Removes its object 1.5 seconds after it wakes, by invoking destroy by name.
 */
using UnityEngine;

public class speedup : MonoBehaviour
{
    private void Awake()
    {
        Invoke("destroy", 1.5f); //一定時間でオブジェクトを消せ
    }

    private void destroy()
    {
        Destroy(gameObject);
    }
}
