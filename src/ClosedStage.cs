/*
 * At load, locks the stage whose 1-based number is StageNum when GManager has no clear flag for it
 * (StageNum 1 reads index 0). Locking turns off the CapsuleCollider and puts the locked material
 * on child meshes.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class ClosedStage : MonoBehaviour
{

    //ステージ番号を入力してギミックを制御する
    [SerializeField]
    int StageNum;

    //ステージを鍵をかけて閉じた雰囲気に変えるためのマテリアル
    [SerializeField]
    Material mat;

    void Start()
    {

        //ステージ番号に応じたステージクリア情報を検索してクリアでなければステージを閉じる
        if (GManager.instance.clearStgae[StageNum - 1] == false)
        {

            Closed();
        }
    }

    //コライダーを無効にして見た目を閉じた状態にする
    void Closed()
    {

        GetComponent<CapsuleCollider>().enabled = false;

        //このオブジェクトの子供のマテリアルを差し替える
        foreach (Transform n in this.gameObject.GetComponentInChildren<Transform>())
        {

            MeshRenderer mes = n.GetComponent<MeshRenderer>();
            if (mes != null)
            {

                mes.material = mat;
            }
        }
    }
}
