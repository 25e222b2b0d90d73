/*
 * Runs an item roulette. ItemMedal calls getItem, which spins the animation, and four seconds
 * later itemConfirm picks a random item and shows its sprite. An UpArrow or "forward" press then
 * calls UseItem, which applies the effect through the runner's ThirdPersonCharacter or spawns
 * prefabs. stateReturn then restores the runner and hides the sprites. confItem also holds the
 * state: 999 for idle, 998 for busy, and any other value is the index of the held item.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;
 
public class ItemManager : MonoBehaviour
{
    Animation anim; //アイテムガチャのアニメーション

    [Header("アイテムのスプライト")]
    [SerializeField]
    GameObject[] itemSprite;//アイテムのスプライトを格納する
    [Header("アイテムの名前")]
    [SerializeField]
    string[] itemName;//アイテムの名前

    AudioSource audio;//アイテムガチャ中のオーディオソース

    [Header("アイテム取得時の効果音")]
    [SerializeField]
    AudioClip sounda;//アイテム取得時に流れるサウンド
    [Header("アイテムが決定した時の効果音")]
    [SerializeField]
    AudioClip soundb;//アイテムが決定した瞬間流れるサウンド
    [Header("アイテムを使用した時の効果音")]
    [SerializeField]
    AudioClip soundc;//アイテム使用時の音
    [Header("各アイテムで使用するプレハブ")]
    [SerializeField]
    GameObject[] prefab;


    UnityStandardAssets.Characters.ThirdPerson.ThirdPersonCharacter TPC;
    int confItem;//アイテム名を番号で格納する、特に意味はない

    private void Start () {
        
        TPC = GameObject.Find("_Character Manager").transform.GetChild(0).GetComponent<UnityStandardAssets.Characters.ThirdPerson.ThirdPersonCharacter>();//プレイヤーキャラクターオブジェクトのステートマネージャスクリプトを取得

        audio = GetComponent<AudioSource>();//アイテムガチャ時のオーディオソースを取得
        anim = GetComponent<Animation>();//アイテムガチャを回転させるアニメーション

        anim.Stop();//アニメーション

        // 999 means no item is held and 998 means the roulette turns or an item effect is running;
        // neither can be used.
        confItem = 999;
    }

    private void Update () {

        if (Input.GetKeyDown(KeyCode.UpArrow) || CrossPlatformInputManager.GetButtonDown("forward")) {

            if (confItem != 999 && confItem != 998) {

                UseItem(confItem);//アイテムを決定して使用を押したらアイテムを使用する
            }

        }
    }

    public void getItem() {

        // Only an idle roulette starts, so medals touched during a spin, while an item is held or
        // while an effect runs are ignored.
        if (confItem == 999) {

            confItem = 998;
            anim.Play();//アニメーション再生
            audio.PlayOneShot(sounda);//音再生

            Invoke("itemConfirm",4f);//4秒後にitemConfirmメソッド実行
        }
    }

    void itemConfirm() {

        // Random.Range with ints leaves out the upper bound, so any index of itemSprite can come
        // up, and UseItem has cases for 0–6.
        confItem = UnityEngine.Random.Range(0, itemSprite.Length);

        for (int i = 0; i <= itemSprite.Length - 1; i++) {

            itemSprite[i].SetActive(false);
        }

        anim.Stop();
        audio.PlayOneShot(soundb);

        itemSprite[confItem].SetActive(true);
        // The scale is reset because Persistence shrinks the sprite while an item's effect runs.
        itemSprite[confItem].transform.localScale = new Vector3(1f, 1f, 1f);
    }

    void UseItem(int item) {

        audio.PlayOneShot(soundc);

        Debug.Log(item);

        switch (item) {
            case 0:

            // Items 0 and 1 keep the state at 998 for five seconds while Persistence shrinks the
            // sprite, and then stateReturn restores the runner.
            TPC.powerChange(1, 13f);//ほぼ即死加速
            confItem = 998;
            itemSprite[item].transform.localScale = new Vector3(1f, 1f, 1f);
            StartCoroutine(Persistence(5f, 0));//ゲージ減少
            Invoke("stateReturn", 5f);

                break;
            case 1:

                TPC.powerChange(2, 1.7f);//2段階加速
                confItem = 998;
                itemSprite[item].transform.localScale = new Vector3(1f, 1f, 1f);
                StartCoroutine(Persistence(5f, 1));//ゲージ減少
            Invoke("stateReturn", 5f);//5秒後にstateReturnメソッド実行
                break;
            case 2:
                // Item 2 calls powerChange and then stateReturn in the same frame, so retu runs
                // straight after it.
                TPC.powerChange(999, 999f);//待つだけ
                confItem = 999;
                stateReturn();

                break;
            case 3:

                confItem = 999;

                // prefab[1] appears at double scale, 10 units lower on x and 10 higher on y than
                // the runner.
                GameObject floor = Instantiate(prefab[1], new Vector3(TPC.transform.position.x - 10, TPC.transform.position.y + 10, TPC.transform.position.z), Quaternion.identity);
                floor.transform.localScale = new Vector3(2, 2, 2);

                stateReturn();
                break;
            case 4:

                confItem = 999;

                // Stop also cuts off soundc, which was started at the top of UseItem.
                audio.Stop();
                Instantiate(prefab[0], new Vector3(TPC.transform.position.x, TPC.transform.position.y  , TPC.transform.position.z), Quaternion.identity);

                stateReturn();

                break;
            case 5:
                confItem = 999;

                // i runs from 0 through 30, so 31 copies of prefab[0] are laid 0.8 apart toward
                // lower x, one unit up and turned 90 degrees about x.
                for (int i = 0; i <= 30; i++) {

                    Instantiate(prefab[0], new Vector3(TPC.transform.position.x - i * .8f, TPC.transform.position.y + 1, TPC.transform.position.z), Quaternion.Euler(90, 0, 0));
                }

                stateReturn();

                break;
            case 6:
                // Item 6 has no effect and only returns the roulette to idle.
                confItem = 999;

                stateReturn();
                break;
        }
    }
    /// <summary>
    /// Returns the roulette to idle (999) so getItem can start it again, and hides every item
    /// sprite.
    /// </summary>
    void stateReturn() {

        TPC.retu();

        confItem = 999;

        
        for (int i = 0; i <= itemSprite.Length - 1; i++) {

            itemSprite[i].SetActive(false);
        }
    }

    IEnumerator Persistence(float sec,int sprite) {
        // timer starts at 1, so the scale begins at 1 - 1/5 = 0.8 and falls by 0.02 every 0.1 s to
        // about 0.02. That takes about 4 seconds, which ends before stateReturn at 5.
        for (float timer = 1; timer < sec; timer += 0.1f) {
            float timet = timer / sec;
            Debug.Log(timet);
            itemSprite[sprite].transform.localScale = new Vector3(1-timet, 1-timet, 1-timet);

            yield return new WaitForSeconds(0.1f);
        }
    }
}
