/*
 * In Awake, spawns the skin prefab as a child of this object, using GManager's skin index, or
 * index 0 when the Debug toggle is set.
 */
using UnityEngine;

public class SkinManager : MonoBehaviour
{
    [SerializeField]
    public GameObject[] Skin;
    [SerializeField]
    bool Debug;//トグル

    private void Awake() {

        if (Debug) {

            Instantiate(Skin[0], transform);
        
        } else {

            Instantiate(Skin[GManager.instance.skin], transform);
        }
    }
}
