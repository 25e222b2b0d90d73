/*
 * A touch from a Player-tagged collider asks the object named "ItemManager" to start its roulette
 * and removes this block. Contact with anything else lifts the block 2 units on its local y.
 */
using UnityEngine;

public class ItemMedal : MonoBehaviour
{
    ItemManager iManager;

    void Start()
    {
        iManager = GameObject.Find("ItemManager").GetComponent<ItemManager>();
    }

    //プレイヤーが触れたらアイテムを取得する(アイテムブロック)
     void OnTriggerEnter(Collider col) {

        if(col.gameObject.tag == "Player") {

            iManager.getItem();
            Destroy(this.gameObject);
        }

        if (col.gameObject.tag != "Player") {
            this.transform.Translate(0, 2, 0);
        } 
    }
}
