/*
 * Scores a slime the first time a "box"-tagged object hits it: adds 600 to GManager's score, plays
 * a sound, pops the body upward, shakes the camera, shows a floating "+ 600" and removes the
 * object a second later. Turtle instances never score and may be removed at start depending on the
 * stage. While forward is set the object walks along its local back direction.
 */
using UnityEngine;

public class slime : MonoBehaviour
{
    bool played;
    public bool forward;
    [SerializeField] AudioClip Sound_Effect;
    [SerializeField] bool turtle;
    [SerializeField] GameObject ScoreObj;
    Came shake;

    Rigidbody rigidBody;
    AudioSource audioSource;
    // Start is called before the first frame update
    void Start(){
        audioSource = GetComponent<AudioSource>();
        rigidBody = GetComponent<Rigidbody>();

        shake = GameObject.Find("Camera").GetComponent<Came>();

        // On stage 999 a turtle is destroyed if the score is under 4000 when it starts; on stage
        // 99999 turtles are only deactivated.
        if(GManager.instance.Stage == 999 && GManager.instance.Score < 4000 && turtle){
            Destroy(gameObject);
        }

        if(GManager.instance.Stage == 99999){
            if(turtle){

                gameObject.SetActive(false);

            }
        }
        
    }

    private void OnCollisionEnter(Collision collision) {
        // The played flag plus the disabled collider keep one slime from scoring twice.
        if(!turtle && collision.gameObject.tag == "box" && !played){
            played = true;
            GManager.instance.Score += 600;
            audioSource.PlayOneShot(Sound_Effect);
            rigidBody.AddForce(Vector3.up*0.15f,ForceMode.Impulse);
            if(GManager.instance.Stage != 9999){
                shake.Shake(0.25f, 0.05f);
            }
            GetComponent<CapsuleCollider>().enabled = false;
            GManager.instance.killSlime += 1;
            ViewScore(600);
            // Destruction waits one second, so the sound and the hop still play out.
            Destroy(gameObject,1);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(forward){
            // Moves 2.5 units per second along local -z, independent of frame rate through
            // deltaTime.
            this.transform.position += this.transform.TransformDirection(Vector3.back) *2.5f*Time.deltaTime;
        }
    }

    /// <summary>
    /// The popup appears at the slime's position and needs a TextMesh on the root of the ScoreObj
    /// prefab.
    /// </summary>
    void ViewScore(int _score){
        GameObject v = Instantiate(ScoreObj);
        v.GetComponent<TextMesh>().text = "+ " + _score.ToString();
        v.transform.position = transform.position;

    }
}
