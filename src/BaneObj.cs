/*
 * Plays the "Haneta" animator trigger and a sound each time a collider tagged Player hits this
 * object, so the object needs both an Animator and an AudioSource.
 */
using UnityEngine;

public class BaneObj : MonoBehaviour {

    AudioSource audioSource;//オブジェクトのオーディオソース

    Animator anim;//オブジェクトのアニメーション

    [SerializeField]
    AudioClip sound;//プレイヤーがヒットしたときに再生する音

    void Start () {
        
        anim = GetComponent<Animator>();//コンポーネントでオブジェクトからアニメーションを取得
        audioSource = GetComponent<AudioSource>();//コンポーネントでオブジェクトからオーディオソースを取得

    }

    void OnCollisionEnter(Collision col) {
        if (col.gameObject.tag == "Player") {

            anim.SetTrigger("Haneta");//アニメーションを再生させる(アニメーターには別途トリガーを発火させる設定を作る必要があります)
            audioSource.PlayOneShot(sound);//上でセットした音を再生する
        }
    }
}
