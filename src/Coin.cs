using UnityEngine;

public class Coin : MonoBehaviour
{
    //プレイヤーが触れたらコインを取得する
    void OnTriggerEnter(Collider col) {

        if(col.gameObject.tag == "Player") {

            GManager.instance.coin++;
            Destroy(this.gameObject);
        }
    }
}
