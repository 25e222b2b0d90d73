using UnityEngine;

public class StageMedal : MonoBehaviour
{
    //プレイヤーが触れたらステージのメダルを取得する(1ステージに3枚)
    void OnTriggerEnter(Collider col) {

        if(col.gameObject.tag == "Player") {

            GManager.instance.nowMedal++;
            Destroy(this.gameObject);
        }
    }
}
