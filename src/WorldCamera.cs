/*
 * Every frame, moves the camera to a fixed offset from the first child of the "_Character Manager"
 * object. It keeps the same x, sits 7 units higher and 13.4 units further back on z.
 */
using UnityEngine;

public class WorldCamera : MonoBehaviour
{
    private GameObject CManager; //キャラクターマネージャー取得用

    private Transform PlayerPos; //キャラクターマネージャーから取得したトランスフォーム
    private Transform pos;
    private Vector3 Npos;

    private void Start()
    {
        //差がないとキャラクターが小さくなるからCManager使って頑張るんや
        CManager = GameObject.Find("_Character Manager");
        // Start throws if that object is not in the scene or has no children.
        PlayerPos = CManager.transform.GetChild(0).transform;

        pos = GetComponent<Transform>();
    }

    private void Update()
    {
        Npos = pos.position;
        Npos.x = PlayerPos.position.x;
        Npos.y = PlayerPos.position.y + 7.0f;
        Npos.z = PlayerPos.position.z - 13.4f;
        pos.position = Npos;
    }
}
