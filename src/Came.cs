/*
 * Keeps the camera 4 units ahead on x of the first child of "_Character Manager", changes the
 * field of view by stage and pulls the camera back after the goal. Update gathers key presses into
 * kick, and FixedUpdate reads it and then clears it. Shake runs a coroutine that jitters y and z
 * for a set time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class Came : MonoBehaviour {
    GameObject CManager;

    GameObject run_chan;

    Camera cam;

    float timeGOAL; //ゴールしてからの経過時間

    bool kick; // A press seen in Update, kept for the next physics step.
    //カメラの揺れの処理
    #region カメラの揺れ
    public void Shake(float duration ,float magnitude) {

        StartCoroutine(DoShake(duration, magnitude));
    }

    /// <summary>
    /// The saved y and z are the base for each random offset, while x keeps tracking the runner,
    /// and at the end y and z return to their saved values with x synced again.
    /// </summary>
    IEnumerator DoShake(float duration, float magnitude) {

        var pos = transform.position; //位置の保存　
        var elapsed = 0.0f; //はじまってからかかった時間　
        while (elapsed < duration) {
            var y = pos.y + Random.Range(-1.0f, 1.0f) * magnitude;
            var z = pos.z + Random.Range(-1.0f, 1.0f) * magnitude;

            transform.position = new Vector3(run_chan.transform.position.x + 4,y, z);
            elapsed += Time.deltaTime;
            yield return null;
        }
        pos.x = run_chan.transform.position.x + 4;
        transform.position = pos; //位置を戻す
    }
    #endregion

    void Start () {

        CManager = GameObject.Find("_Character Manager");
        run_chan = CManager.transform.GetChild(0).gameObject;//取得

        cam = GetComponent<Camera>();

        Vector3 tmppos = transform.position;
        tmppos.x = run_chan.transform.position.x + 4;
        transform.position = tmppos;
    }

    void Update () {

        // The |= keeps a press true until FixedUpdate clears it, because several Update frames can
        // pass between two physics steps.
        kick |= Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.DownArrow) || CrossPlatformInputManager.GetButtonDown("forward");
    }

    void FixedUpdate () {

        if (GManager.instance.Start) {

            Vector3 tmppos = transform.position;
            tmppos.x = run_chan.transform.position.x + 4;

            if (GManager.instance.Stage == 999) {

                // The view widens with level: at level 25 the field of view is 50 + 25 * 0.4 = 60.
                cam.fieldOfView = 50 + GManager.instance.level * 0.4f;
            }

            if (GManager.instance.Stage == 9999) {

                // Each press on stage 9999 snaps the field of view to 70, and it then narrows by
                // 20 per second down to 65, taking 0.25 seconds.
                if (kick) {

                    cam.fieldOfView = 70;
                }

                if (cam.fieldOfView > 65) {

                    cam.fieldOfView -= 20 * Time.deltaTime;

                } else {

                    cam.fieldOfView = 65;
                }
            }
            

            transform.position = tmppos;
        }

        // For about 3 seconds after the goal the camera faces the runner and backs off at 4 units
        // per second on x and 2 on z.
        if (GManager.instance.GOAL == true && timeGOAL <= 3) {

            transform.LookAt(run_chan.transform);
            Vector3 goal = transform.position;

            goal.x -= 4 * Time.deltaTime;
            goal.z -= 2 * Time.deltaTime;
            timeGOAL += Time.deltaTime;

            transform.position = goal;
        }
        // kick is cleared after every physics step, whether or not the game has started, so
        // presses made before the start are dropped.
        kick = false;
    }
}
