/*
 * A box the player can push. A collision with the object named "runchan" marks it Touched and
 * applies a force of -500 along x. While Touched, entering the trigger of the object named "Boss"
 * spawns Effect at the box's pose and destroys the box.
 */
using UnityEngine;

public class SuperBox : MonoBehaviour
{
    private Rigidbody rigidbody;
    [SerializeField] private GameObject Effect;
    public bool Touched = false;
    void Start()
    {
        rigidbody = GetComponent<Rigidbody>();
    }

    void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.name == "runchan")
        {
            Touched = true;
            
                // AddForce with the default ForceMode.Force applies over a single physics step, so
                // each contact gives one shove.
                rigidbody.AddForce(-500, 0, 0);
        }
    }

    void OnTriggerEnter(Collider collision)
    {
        if(Touched == true)
        {
            if(collision.gameObject.name == "Boss")
            {
                Touched = false;

                Instantiate(Effect, transform.position, transform.rotation);

                // 自分を消す
                Destroy(gameObject);
            }
        }
    }
}
