using UnityStandardAssets.CrossPlatformInput;
using UnityEngine;
using UnityEngine.UI;


namespace UnityStandardAssets.Characters.ThirdPerson
{
	/// <summary>
	/// ThirdPersonUserControl adds this at runtime on the StageSelect scene, for free walking left
	/// and right.
	/// </summary>
	[RequireComponent(typeof(ThirdPersonCharacter))]
	public class WThirdPersonUserControl : MonoBehaviour
	{
		private ThirdPersonCharacter m_Character; // A reference to the ThirdPersonCharacter on the object
		private Transform m_Cam;                  // A reference to the main camera in the scenes transform
		private Vector3 m_CamForward;             // The current forward direction of the camera
		private Vector3 m_Move;
		private bool m_Jump;
		private GameObject pause;

		private void Update()
		{
			if (CrossPlatformInputManager.GetButtonDown("Left") || Input.GetKeyDown(KeyCode.Q))
			{
				if (GManager.instance.inputType == GManager.InputType.Keyboard)
				{
					GameObject.Find("PauseKeyboardUI").GetComponent<Button>().onClick.Invoke();
				}
				else
				{
					GameObject.Find("PauseControllerUI").GetComponent<Button>().onClick.Invoke();
				}
			}
		}


		private void Start()
		{
			GManager.instance.canOparation = true;
			pause = GameObject.Find("ポーズUI");
			// get the transform of the main camera
			if (Camera.main != null)
			{
				m_Cam = Camera.main.transform;
			}
			else
			{
				Debug.LogWarning(
					"Warning: no main camera found. Third person character needs a Camera tagged \"MainCamera\", for camera-relative controls.", gameObject);
				// we use self-relative controls in this case, which probably isn't what the user wants, but hey, we warned them!
			}

			// get the third person character ( this should never be null due to require component )
			m_Character = GetComponent<ThirdPersonCharacter>();
		}


		// Fixed update is called in sync with physics
		private void FixedUpdate()
		{

			float h;
            if (GManager.instance.canOparation)
            {
				h = CrossPlatformInputManager.GetAxis("Horizontal");
			}
			else
            {
				h = 0f;

			}
			float v = CrossPlatformInputManager.GetAxis("Vertical");


			bool crouch = false;

			if (GManager.instance.canOparation)
			{
				if (h < 0f)
				{
					// Facing is set directly every physics step: -90 for left, 90 for right, and
					// 180 when idle or when operation is off.
					transform.eulerAngles = new Vector3(0f, -90f, 0.0f);
				}

				if (h > 0f)
				{
					transform.eulerAngles = new Vector3(0f, 90f, 0.0f);
				}
			}
			else
            {
				h = 0f;
				v = 0f;

			}






			if (h == 0f || !GManager.instance.canOparation)
			{
				transform.eulerAngles = new Vector3(0f, 180f, 0.0f);
			}

			// Pulling down or holding Fire3 doubles the move multiplier from 1.7 to 3.4. Vertical
			// input has no other use here.
			if (v < 0f || CrossPlatformInputManager.GetButton("Fire3"))
			{
				m_Character.SuperRun(true);
			}
			else 
			{
				m_Character.SuperRun(false);
			}
			
			// read inputs
			// calculate move direction to pass to character
			if (m_Cam != null)
			{
				// calculate camera relative direction to move:
				m_CamForward = Vector3.Scale(m_Cam.forward, new Vector3(1, 0, 1)).normalized;
				m_Move = h * m_Cam.right;
			}
			else
			{
				// we use world-relative directions in the case of no main camera
				m_Move = h * Vector3.right;
			}

			if (Input.GetKey(KeyCode.LeftShift))
            {
				// Halving the input halves the forward amount sent to the animator, which slows
				// root-motion walking.
				m_Move *= 0.5f;
			}

			

			// pass all parameters to the character control script
			m_Character.Move(m_Move, crouch, m_Jump);
			// m_Jump is never set true in this class, so Move never jumps here.
			m_Jump = false;
		}
	}
}
