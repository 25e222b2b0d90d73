/*
 * Removes its object on a timer. It goes two seconds after start when marked as an effect, or
 * twelve seconds after a collider tagged "Player" enters its trigger.
 */
using UnityEngine;

public class destroy : MonoBehaviour
{
//==============================================

    //エフェクトの場合は自動で消すか
    [SerializeField]
    private bool effect;


//==============================================

    private void Start()
    {
        if (this.effect) //エフェクトだったら２秒後に消えるぞー
        {
            Destroy(this.gameObject, 2.0f);
        }
    }

    private void OnTriggerEnter(Collider other) //Player(進行方向にあるコライダー)だったら１2秒後に消えるぞー
    {
        if (other.gameObject.tag == "Player")
        {
            Destroy(gameObject, 12.0f);
        }
    }

}
