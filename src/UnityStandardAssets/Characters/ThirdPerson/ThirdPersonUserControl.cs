/*
 * Runs the player side of the run scenes. Start finds the UI objects, and in the StageSelect scene
 * it replaces itself with WThirdPersonUserControl. Otherwise it calls GStart after 2.5 s (at once
 * on the title), which sets GManager.instance.Start unless assist mode spawns assistObj. While
 * Start is set, FixedUpdate feeds a constant leftward move into ThirdPersonCharacter.Move, and
 * Update shifts the body along z from horizontal input and plays jump sounds. Death- or
 * GOAL-tagged collisions end the run; Miss shows effects, lifts the body away and schedules
 * NextPlay, which records best scores and loads the next scene.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace UnityStandardAssets.Characters.ThirdPerson
{
	[RequireComponent(typeof (ThirdPersonCharacter))]
	public class ThirdPersonUserControl : MonoBehaviour
	{
		private ThirdPersonCharacter m_Character; // A reference to the ThirdPersonCharacter on the object
		private Transform m_Cam;                  // A reference to the main camera in the scenes transform
		private Vector3 m_CamForward;             // The current forward direction of the camera
		/// <summary>
		/// Built in FixedUpdate from h and v.
		/// </summary>
		private Vector3 m_Move;
		private bool m_Jump;


		AudioSource audioSource;
		/// <summary>
		/// On the title, the UI is not hidden, the ready and jump sounds are skipped, and
		/// FixedUpdate never calls Move.
		/// </summary>
		[SerializeField]private bool title;
		[SerializeField]private AudioClip Jump_1;
		[SerializeField]private AudioClip Jump_2;
		[SerializeField]private AudioClip Jump_3;
		[SerializeField]private AudioClip Ready;
		[SerializeField]private AudioClip start;
		[SerializeField]private AudioClip death;
		[SerializeField]private AudioClip goalSound;
		[SerializeField]private GameObject effect;
		[SerializeField]private GameObject assistObj;

		private GameObject MISS;
		private GameObject goal;
		private GameObject next_button;
		private GameObject pause;
		private BGMManager BManager;
		/// <summary>
		/// Camera component used to shake the view on death.
		/// </summary>
		private Came shake;
		/// <summary>
		/// Makes the goal sequence in Update run once.
		/// </summary>
		private bool goaled;
		private bool played;
		/// <summary>
		/// Set once the run starts in FixedUpdate; Miss acts only while it is true and then clears
		/// it, so a second death collision does nothing.
		/// </summary>
		private bool started;
		/// <summary>
		/// Cycles 1 to 3 to pick the next jump sound.
		/// </summary>
		private int playSound;
		private float h;
		private float v;
		private bool crouch;
		/// <summary>
		/// False until the first FixedUpdate ends, so Move is skipped on that first step.
		/// </summary>
		private bool bug;

		private void Start()
		{
			// GameObject.Find returns only active objects, so these must be active at scene load;
			// Start then hides them.
			MISS         = GameObject.Find("MISS");
			goal         = GameObject.Find("goal");
			next_button  = GameObject.Find("ボタン類");
			pause        = GameObject.Find("ポーズUI");
			shake        = GameObject.Find("Camera").GetComponent<Came>();

			if (!title)
            {
				MISS.SetActive(false);
				goal.SetActive(false);
				next_button.SetActive(false);
				pause.SetActive(false);
			}
				m_Character  = GetComponent<ThirdPersonCharacter>();
			audioSource = GetComponent<AudioSource>();
			string thisscene = SceneManager.GetActiveScene().name;
			// Destroy takes effect at the end of the frame, so the rest of this Start still runs
			// once the replacement control is added.
			if (thisscene == "StageSelect") {
				gameObject.AddComponent<WThirdPersonUserControl>();
				GManager.instance.SelectScene = true;
				Destroy(this);
            }
            else
            {
				GManager.instance.SelectScene = false;
				if (!title)
				{
					audioSource.PlayOneShot(Ready);
				}
			}
			GManager.instance.Death = false;

			if (title)
			{
				GStart();
			}
			else
			{
				// Play begins 2.5 s after the Ready sound starts.
				Invoke("GStart", 2.5f);
			}
		}

		void GStart()
        {
			// In assist mode only assistObj is spawned; Start, the counters and the BGM are left
			// untouched here.
			if (GManager.instance.assist)
			{
				Instantiate(assistObj);
			}
            else
            {
				GManager.instance.Start = true;
				GManager.instance.control = false;
				GManager.instance.nowMedal = 0;
				GManager.instance.jumpCount = 0;

				if (!title)
				{
					BManager = GameObject.Find("BGM Manager").GetComponent<BGMManager>();
					BManager.BGMStart();
				}
			}
		}

		private void Update()
		{
			// Pausing presses the on-screen pause button through its onClick, choosing the
			// keyboard or controller UI.
			if (Input.GetButtonDown("Left") && !title && !GManager.instance.assist)
			{
				GManager.instance.jumpCount = 0;
				if (GManager.instance.inputType == GManager.InputType.Keyboard)
				{
					GameObject.Find("PauseKeyboardUI").GetComponent<Button>().onClick.Invoke();
				}
				else
				{
					GameObject.Find("PauseControllerUI").GetComponent<Button>().onClick.Invoke();
				}
			}

			// After the goal, h and v are zeroed every frame, while the UI, music and medal record
			// run once through goaled.
			if (GManager.instance.GOAL)
			{
				h = 0f;
				v = 0f;
				if (!goaled)
				{
					goal.SetActive(true);
					next_button.SetActive(true);
					Debug.Log("b");
					BManager = GameObject.Find("BGM Manager").GetComponent<BGMManager>();
					BManager.BGMStop();
					audioSource.Stop();
					audioSource.PlayOneShot(goalSound);

					// Keeps the best medal per stage; Stage indexes medalNumber directly, so it
					// must be within the array.
					if (GManager.instance.medalNumber[GManager.instance.Stage] < GManager.instance.nowMedal)
					{
						GManager.instance.medalNumber[GManager.instance.Stage] = GManager.instance.nowMedal;
					}

					goaled = true;
				}
			}

			if (GManager.instance.Start)
			{
				float h = CrossPlatformInputManager.GetAxis("Horizontal");
				if(h != 0f)
				{
					GManager.instance.control = true;
				}
				if (GManager.instance.canOparation)
				{
					Vector3 position = transform.position;
					// Side-step speed along z, e.g. full input in stage 9999 at level 5 gives 4.5
					// + 0.5 = 5 units per second.
					if (GManager.instance.Stage == 999 || GManager.instance.Stage == 99999)
					{
						position.z += h * Time.deltaTime * (1.5f + (GManager.instance.level * 0.1f));
					}
					else if (GManager.instance.Stage == 9999)
					{
						position.z += h * Time.deltaTime * (4.5f + (GManager.instance.level * 0.1f));
					}
					else
					{
						position.z += h * Time.deltaTime * 1.5f;
					}

					if (!played)
					{
						audioSource.PlayOneShot(start);
						played = true;
					}

					// m_Jump stays set until FixedUpdate consumes it, so a press between physics
					// steps is not lost; the z move below is applied only on frames with no jump
					// waiting.
					if (!m_Jump)
					{
						m_Jump = CrossPlatformInputManager.GetButtonDown("Jump");

						//サウンドの処理
						if (m_Jump && GManager.instance.Stage != 9999 && !title)
						{
							// Only grounded presses count; stage 9999 is excluded, and the sounds
							// cycle Jump_1, Jump_2, Jump_3 and back.
							if (m_Character.m_IsGrounded)
							{
								playSound += 1;
								GManager.instance.jumpCount += 1;
								switch (playSound)
								{
									case 1:
										audioSource.PlayOneShot(Jump_1);
										break;
									case 2:
										audioSource.PlayOneShot(Jump_2);
										break;
									case 3:
										audioSource.PlayOneShot(Jump_3);
										playSound = 0;
										break;
								}
							}
						}
						transform.position = position;
					}
				}
			}
		}


		private void FixedUpdate()
		{
			//はじめは横に勝手に走る
			if (GManager.instance.Start && !GManager.instance.GOAL)
			{
				// While running and before the goal, h is forced to -1 each step, so the move
				// points along negative x (world or camera right).
				started = true;
				h = -1f;
				v = 0f;
			}

			// read inputs
			// calculate move direction to pass to character
			if (m_Cam != null)
			{
				// calculate camera relative direction to move:
				m_Move = v * m_CamForward + h * m_Cam.right;
			}
			else
			{
				// we use world-relative directions in the case of no main camera
				m_Move = v * Vector3.forward + h * Vector3.right;
			}

			// pass all parameters to the character control script
			if(bug && !title)
			{ 
				m_Character.Move(m_Move, crouch, m_Jump);
			}
			// Cleared every step, even when Move was skipped.
			m_Jump = false;

			bug = true;
		}

		/// <summary>
		/// Invoked 2 s after a miss. Stages 999, 9999 and 99999 update their own best score, count
		/// a play and load Result; other stages clear Score and reload RunScene.
		/// </summary>
		void NextPlay()
        {
			if (GManager.instance.Stage == 999)
			{
				if(GManager.instance.EndlessBestScore < GManager.instance.Score)
                {
					GManager.instance.EndlessBestScore = GManager.instance.Score;
				}
				GManager.instance.endlessPlayCount += 1;
				SceneManager.LoadScene("Result");
			} 
			else if (GManager.instance.Stage == 9999)
			{
				if (GManager.instance.JetBestScore < GManager.instance.Score)
				{
					GManager.instance.JetBestScore = GManager.instance.Score;
				}
				GManager.instance.endlessPlayCount += 1;
				SceneManager.LoadScene("Result");
			}
			else if(GManager.instance.Stage == 99999)
            {
				if (GManager.instance.FeverBestScore < GManager.instance.Score)
				{
					GManager.instance.FeverBestScore = GManager.instance.Score;
				}
				GManager.instance.endlessPlayCount += 1;
				SceneManager.LoadScene("Result");
			}
			else
            {
				GManager.instance.Score = 0;
				SceneManager.LoadScene("RunScene");
			}
        }

		void OnCollisionEnter(Collision collision)
		{
			// A death counts only before the goal, and it also adds the run's coins to allCoin.
			if(collision.gameObject.tag == "death" && !GManager.instance.GOAL)
            {
						GManager.instance.Start = false;
						GManager.instance.Death = true;
						GManager.instance.missCount += 1;
						GManager.instance.jumpCount = 0;
						GManager.instance.allCoin += GManager.instance.coin;
						shake.Shake(0.3f, 1f);
						Miss();
            }

			if (collision.gameObject.tag == "GOAL")
			{
				// Stopping Start ends forced running; Update then shows the goal UI.
				GManager.instance.GOAL = true;
				GManager.instance.TotalScore += GManager.instance.Score;
				GManager.instance.allCoin += GManager.instance.coin;
				GManager.instance.Start = false;
			}
		}

		void Miss()
        {
			// Guarded by started, so this runs once per run; other stages also clear coin and
			// count a miss here.
			if (GManager.instance.Death)
			{
				h = 0f;
				v = 0f;
				if (started && !GManager.instance.GOAL)
				{
					audioSource.Stop();
					BManager = GameObject.Find("BGM Manager").GetComponent<BGMManager>();
					BManager.BGMStop();
					audioSource.PlayOneShot(death);
					GManager.instance.TotalScore += GManager.instance.Score;
					GManager.instance.nowMedal = 0;

					if (GManager.instance.Stage != 999 && GManager.instance.Stage != 9999 && GManager.instance.Stage != 99999)
					{
						GManager.instance.coin = 0;
						GManager.instance.hereMissCount += 1;
					}

					MISS.SetActive(true);

					// Twelve effect copies are stacked 0.01 apart upward from the body position.
					Instantiate(effect, new Vector3(transform.position.x, transform.position.y, transform.position.z), Quaternion.identity);
					Instantiate(effect, new Vector3(transform.position.x, transform.position.y + 0.010f, transform.position.z), Quaternion.identity);
					Instantiate(effect, new Vector3(transform.position.x, transform.position.y + 0.020f, transform.position.z), Quaternion.identity);
					Instantiate(effect, new Vector3(transform.position.x, transform.position.y + 0.030f, transform.position.z), Quaternion.identity);
					Instantiate(effect, new Vector3(transform.position.x, transform.position.y + 0.040f, transform.position.z), Quaternion.identity);
					Instantiate(effect, new Vector3(transform.position.x, transform.position.y + 0.050f, transform.position.z), Quaternion.identity);
					Instantiate(effect, new Vector3(transform.position.x, transform.position.y + 0.060f, transform.position.z), Quaternion.identity);
					Instantiate(effect, new Vector3(transform.position.x, transform.position.y + 0.070f, transform.position.z), Quaternion.identity);
					Instantiate(effect, new Vector3(transform.position.x, transform.position.y + 0.080f, transform.position.z), Quaternion.identity);
					Instantiate(effect, new Vector3(transform.position.x, transform.position.y + 0.090f, transform.position.z), Quaternion.identity);
					Instantiate(effect, new Vector3(transform.position.x, transform.position.y + 0.100f, transform.position.z), Quaternion.identity);
					Instantiate(effect, new Vector3(transform.position.x, transform.position.y + 0.110f, transform.position.z), Quaternion.identity);

					Vector3 pos = transform.position;
					// Moves the body 1000 up, far from the play area, instead of destroying it.
					pos.y += 1000f;
					transform.position = pos;

					started = false;

					// Assist turns on after 20 misses in a stage that is not yet cleared,
					// excluding stages 999, 9999, 99999, 19, 20 and 21.
					if(GManager.instance.hereMissCount >= 20 && GManager.instance.Stage != 999 && 
						GManager.instance.Stage != 9999 && GManager.instance.Stage != 99999 && GManager.instance.Stage != 19 &&
						GManager.instance.Stage != 20 && GManager.instance.Stage != 21 && GManager.instance.clearStgae[GManager.instance.Stage] == false)
                    {
						GManager.instance.assist = true;
                    }

					Invoke("NextPlay", 2f);

				}
			}
		}
	}
}
