/*
 * Spawns one stage prefab at the origin. Stage n uses Stages[n - 1] and stage 0 uses Stages[40],
 * so the array needs at least 41 entries.
 */
using UnityEngine;

public class StageManager : MonoBehaviour
{
    [SerializeField] private GameObject[] Stages;

    void Start()
    {
        if (GManager.instance.Stage == 0)
        {
            Instantiate(Stages[40], new Vector3(0, 0, 0), Quaternion.identity);
        }
        else
        {
            Instantiate(Stages[GManager.instance.Stage - 1], new Vector3(0, 0, 0), Quaternion.identity);
        }
    }
}
