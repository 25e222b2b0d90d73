/*
 * Drives a Rigidbody-and-Animator character on each physics step. Move turns a world-space input
 * into turn and forward amounts and checks the ground with a short downward raycast. It then
 * applies extra turning, a jump or extra gravity, crouch capsule resizing and animator parameters.
 * OnAnimatorMove converts the animator's root motion into Rigidbody velocity scaled by
 * m_MoveSpeedMultiplier, so that multiplier sets ground speed. Update rewrites the multiplier
 * every frame in stages 999, 9999 and 99999, and in stage 9999 it spends and refills
 * GManager.instance.jumpTimes for air jumps and dashes. SuperRun, powerChange, retu and Handan let
 * other code change the speed and jump values.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    /// <summary>
    /// RequireComponent makes Unity add these components when the script is attached, so the
    /// GetComponent calls in Start find them.
    /// </summary>
    [RequireComponent(typeof(Rigidbody))]
    [RequireComponent(typeof(CapsuleCollider))]
    [RequireComponent(typeof(Animator))]
    public class ThirdPersonCharacter : MonoBehaviour
    {
		/// <summary>
		/// Start and Update call SetActive on this directly, so it must be assigned in the
		/// inspector.
		/// </summary>
		[SerializeField]private GameObject runEffect;
        /// <summary>
        /// Degrees per second of extra turning; ApplyExtraTurnRotation blends from the stationary
        /// value to this one by the forward amount.
        /// </summary>
        [SerializeField] float m_MovingTurnSpeed = 360;
        [SerializeField] float m_StationaryTurnSpeed = 180;
        /// <summary>
        /// Upward speed of a grounded jump, and the base for the stage 9999 air jump (minus 2),
        /// dash (minus 6) and superDash (plus 2); powerChange type 1 and retu overwrite it.
        /// </summary>
        [SerializeField] float m_JumpPower = 12;
        /// <summary>
        /// Total airborne gravity becomes this many times Physics.gravity, because
        /// HandleAirborneMovement adds only the part beyond Unity's own gravity.
        /// </summary>
        [Range(1f, 4f)][SerializeField] float m_GravityMultiplier = 2f;
        [SerializeField] float m_RunCycleLegOffset = 0.2f; //specific to the character in sample assets, will need to be modified to work with others
        /// <summary>
        /// Scales root-motion displacement in OnAnimatorMove; Update, Handan and SuperRun all
        /// overwrite it, so the last writer in a frame decides ground speed.
        /// </summary>
        [SerializeField] float m_MoveSpeedMultiplier = 1f;
        [SerializeField] float m_AnimSpeedMultiplier = 1f;
        /// <summary>
        /// Length of the ground raycast; m_OrigGroundCheckDistance keeps the inspector value.
        /// </summary>
        [SerializeField] float m_GroundCheckDistance = 0.15f;

        Rigidbody m_Rigidbody;
        Animator m_Animator;
        /// <summary>
        /// Public so ThirdPersonUserControl can count only grounded jumps; CheckGroundStatus sets
        /// it and a grounded jump clears it.
        /// </summary>
        public bool m_IsGrounded;
        float m_OrigGroundCheckDistance;
        /// <summary>
        /// Halves the capsule radius for the headroom sphere cast and splits the run cycle at 0.5
        /// when choosing the jump leg.
        /// </summary>
        const float k_Half = 0.5f;
        float m_TurnAmount;
        float m_ForwardAmount;
        Vector3 m_GroundNormal;
        /// <summary>
        /// Standing height and center, saved in Start so crouching can halve them and standing can
        /// restore them exactly.
        /// </summary>
        float m_CapsuleHeight;
        Vector3 m_CapsuleCenter;
        CapsuleCollider m_Capsule;
        bool m_Crouching;

        /// <summary>
        /// Fetched only in stage 9999, the only stage whose code plays the dash sound through it.
        /// </summary>
        AudioSource audio;
        [SerializeField]private AudioClip sound;

        void Start()
        {
            m_Animator = GetComponent<Animator>();
            m_Rigidbody = GetComponent<Rigidbody>();
            m_Capsule = GetComponent<CapsuleCollider>();
            m_CapsuleHeight = m_Capsule.height;
            m_CapsuleCenter = m_Capsule.center;

			runEffect.SetActive(false);

            // Keeps physics from tipping the capsule; rotation then comes only from
            // transform.Rotate and root motion.
            m_Rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
            m_OrigGroundCheckDistance = m_GroundCheckDistance;

            if (GManager.instance.Stage == 9999) audio = GetComponent<AudioSource>();

            // Handan runs 0.1 s later, after this frame's Start calls, including the one in
            // ThirdPersonUserControl that sets GManager.instance.SelectScene.
            Invoke("Handan", 0.1f);
        }


        void Update()
        {
            // Stage 999 speed grows with level, e.g. level 4 gives 1.8 + 4 × 0.15 = 2.4; it is set
            // every frame, so values from SuperRun or Handan do not last here.
            if (GManager.instance.Stage == 999)
            {
                //加速状態をリセット
                m_MoveSpeedMultiplier = 1.8f + GManager.instance.level * 0.15f;

                if (GManager.instance.cheat)
                {
                    //チートコード
                    if (Input.GetKey(KeyCode.DownArrow))
                    {
                        // Holding Down sets this velocity every frame and keeps jumpTimes at 10.
                        m_Rigidbody.velocity = new Vector3(-20, m_JumpPower - 2, m_Rigidbody.velocity.z);
                        GManager.instance.jumpTimes = 10f;
                    }
                    if (Input.GetKey(KeyCode.UpArrow))
                    {
                        m_Rigidbody.velocity = new Vector3(-40, 0f, 0f);
                        GManager.instance.jumpTimes = 10f;
                    }
                    if (Input.GetKeyDown(KeyCode.V))
                    {
                        m_Rigidbody.velocity = new Vector3(40, 0f, 0f);
                        GManager.instance.jumpTimes = 10f;
                    }
                }
            }
            // In stage 9999 jumpTimes works as a meter: an air jump costs 1.5, a dash 2.5, and it
            // refills only on the ground.
            if (GManager.instance.Stage == 9999)
            {
                if (GManager.instance.Start)
                {
                    //加速状態をリセット
                    m_MoveSpeedMultiplier = 4f + GManager.instance.level * 0.1f;

                    //ジャンプ
                    if (Input.GetKeyDown(KeyCode.Space) || CrossPlatformInputManager.GetButtonDown("Jump"))
                    {
                        // Air jumps only, since grounded jumps go through Move; the check is
                        // strict, so a meter of exactly 1.5 is refused.
                        if (!m_IsGrounded && GManager.instance.jumpTimes > 1.5f)
                        {
                            m_Rigidbody.velocity = new Vector3(-20, m_JumpPower - 2, m_Rigidbody.velocity.z);
                            GManager.instance.jumpTimes -= 1.5f;
                        }
                    }

                    //加速
                    if (Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.UpArrow) || CrossPlatformInputManager.GetButtonDown("forward"))
                    {
                        if (!m_IsGrounded && GManager.instance.jumpTimes > 2.5)
                        {
                            // The dash sets x to -40 and also sets z to 0, unlike the air jump,
                            // which keeps z.
                            m_Rigidbody.velocity = new Vector3(-40, m_JumpPower - 6, 0f);
                            GManager.instance.jumpTimes -= 2.5f;
                            audio.PlayOneShot(sound);
                        }
                    }

                    //ジャンプカウント処理
                    if (m_IsGrounded)
                    {
                        // The refill rate falls with level, e.g. level 10 gives 4 - 0.5 = 3.5 per
                        // second, and the meter is capped at 12.
                        GManager.instance.jumpTimes += (4f - (GManager.instance.level * 0.05f)) * Time.deltaTime;
                        if (GManager.instance.jumpTimes > 12.0f)
                        {
                            GManager.instance.jumpTimes = 12f;
                        }
                    }
                    else
                    {
                        // The drain while airborne rises with level, e.g. level 10 gives 0.5 + 1 =
                        // 1.5 per second.
                        GManager.instance.jumpTimes -= (0.5f + (GManager.instance.level * 0.1f)) * Time.deltaTime;
                    }
                }
            }

            if (GManager.instance.Stage == 99999)
            {
                //加速状態をリセット
                m_MoveSpeedMultiplier = 1.8f + GManager.instance.level * 0.25f;
            }

            // Outside the select scene the effect shows while grounded during a run before the
            // goal; in the select scene it follows horizontal input of at least 0.5 in either
            // direction.
            if (!GManager.instance.SelectScene)
            {
                if (GManager.instance.Start)
                {
                    if (m_IsGrounded && !GManager.instance.GOAL) runEffect.SetActive(true);
                    else runEffect.SetActive(false);
                }
                else
                {
                    runEffect.SetActive(false);
                }
            }
            else
            {
                float h = CrossPlatformInputManager.GetAxis("Horizontal");

                if (h >= 0.5f || h <= -0.5f) runEffect.SetActive(true);
                else runEffect.SetActive(false);
            }
        }

        /// <summary>
        /// Called from a user-control FixedUpdate. The input, clamped to length 1, goes to local
        /// space and onto the ground plane, then splits into m_TurnAmount (radians from forward,
        /// e.g. pure right input gives atan2(1, 0) = π/2) and m_ForwardAmount (its local z).
        /// </summary>
        public void Move(Vector3 move, bool crouch, bool jump)
        {
            // convert the world relative moveInput vector into a local-relative
            // turn amount and forward amount required to head in the desired
            // direction.
            //カメラ側から見て、相対的な向かう方向の割合
            if (move.magnitude > 1f) move.Normalize();
            move = transform.InverseTransformDirection(move);
            // Must run before the projection, which uses the ground normal this finds.
            CheckGroundStatus();
            move = Vector3.ProjectOnPlane(move, m_GroundNormal);
            m_TurnAmount = Mathf.Atan2(move.x, move.z);
            m_ForwardAmount = move.z;

            ApplyExtraTurnRotation();

            // control and velocity handling is different when grounded and airborne:
            if (m_IsGrounded)
            {
                HandleGroundedMovement(crouch, jump);
            }
            else
            {
                HandleAirborneMovement();
            }

            // Runs after the grounded/airborne step, so it sees an m_IsGrounded that a jump may
            // have just cleared.
            ScaleCapsuleForCrouching(crouch);
            PreventStandingInLowHeadroom();

            // send input and other state parameters to the animator
            UpdateAnimator(move);
        }

        /// <summary>
        /// Halving both height and center keeps the capsule base in place. Standing up is refused
        /// while a sphere cast through the standing height hits something; m_Crouching then stays
        /// true and the small capsule is kept.
        /// </summary>
        void ScaleCapsuleForCrouching(bool crouch)
        {
            if (m_IsGrounded & crouch)
            {
                // Already crouched: halving again would shrink the capsule every frame.
                if (m_Crouching) return;
                m_Capsule.height = m_Capsule.height / 2f;
                m_Capsule.center = m_Capsule.center / 2f;
                m_Crouching = true;
            }
            else
            {
                // The cast starts half a radius above the base, uses a sphere of half the capsule
                // radius, hits all layers (~0) and ignores triggers; its length reaches the top of
                // the standing capsule.
                Ray crouchRay = new Ray(m_Rigidbody.position + Vector3.up * m_Capsule.radius * k_Half, Vector3.up);
                float crouchRayLength = m_CapsuleHeight - m_Capsule.radius * k_Half;
                if (Physics.SphereCast(crouchRay, m_Capsule.radius * k_Half, crouchRayLength, ~0, QueryTriggerInteraction.Ignore))
                {
                    m_Crouching = true;
                    return;
                }
                m_Capsule.height = m_CapsuleHeight;
                m_Capsule.center = m_CapsuleCenter;
                m_Crouching = false;
            }
        }

        /// <summary>
        /// Forces crouching under a low ceiling even when crouch is not held, using the same cast
        /// as ScaleCapsuleForCrouching.
        /// </summary>
        void PreventStandingInLowHeadroom()
        {
            // prevent standing up in crouch-only zones
            if (!m_Crouching)
            {
                Ray crouchRay = new Ray(m_Rigidbody.position + Vector3.up * m_Capsule.radius * k_Half, Vector3.up);
                float crouchRayLength = m_CapsuleHeight - m_Capsule.radius * k_Half;
                if (Physics.SphereCast(crouchRay, m_Capsule.radius * k_Half, crouchRayLength, ~0, QueryTriggerInteraction.Ignore))
                {
                    m_Crouching = true;
                }
            }
        }

        void UpdateAnimator(Vector3 move)
        {
            // update the animator parameters
            m_Animator.SetFloat("Forward", m_ForwardAmount, 0.1f, Time.deltaTime);
            m_Animator.SetFloat("Turn", m_TurnAmount, 0.1f, Time.deltaTime);
            m_Animator.SetBool("Crouch", m_Crouching);
            m_Animator.SetBool("OnGround", m_IsGrounded);
            if (!m_IsGrounded)
            {
                // Vertical speed drives the jump blend only while airborne.
                m_Animator.SetFloat("Jump", m_Rigidbody.velocity.y);
            }

            // calculate which leg is behind, so as to leave that leg trailing in the jump animation
            // (This code is reliant on the specific run cycle offset in our animations,
            // and assumes one leg passes the other at the normalized clip times of 0.0 and 0.5)
            float runCycle =
                Mathf.Repeat(
                    m_Animator.GetCurrentAnimatorStateInfo(0).normalizedTime + m_RunCycleLegOffset, 1);
            // E.g. normalizedTime 0.4 + offset 0.2 = 0.6, which is not below 0.5, so jumpLeg =
            // -m_ForwardAmount.
            float jumpLeg = (runCycle < k_Half ? 1 : -1) * m_ForwardAmount;
            if (m_IsGrounded)
            {
                m_Animator.SetFloat("JumpLeg", jumpLeg);
            }

            // the anim speed multiplier allows the overall speed of walking/running to be tweaked in the inspector,
            // which affects the movement speed because of the root motion.
            if (m_IsGrounded && move.magnitude > 0)
            {
                // Animator speed also scales root motion, so on the ground it changes how far
                // OnAnimatorMove moves the body.
                m_Animator.speed = m_AnimSpeedMultiplier;
            }
            else
            {
                // don't use that while airborne
                m_Animator.speed = 1;
            }
        }

        void HandleAirborneMovement()
        {
            // apply extra gravity from multiplier:
            Vector3 extraGravityForce = (Physics.gravity * m_GravityMultiplier) - Physics.gravity;
            // In the default Force mode this adds (m - 1)·g, e.g. 2 × (-9.81) - (-9.81) = -9.81
            // extra, giving a total of 2·g.
            m_Rigidbody.AddForce(extraGravityForce);
        }

        void HandleGroundedMovement(bool crouch, bool jump)
        {
            // check whether conditions are right to allow a jump:
            if (jump && !crouch && m_Animator.GetCurrentAnimatorStateInfo(0).IsName("Grounded"))
            {
                // jump!
                m_Rigidbody.velocity = new Vector3(m_Rigidbody.velocity.x, m_JumpPower, m_Rigidbody.velocity.z);
                // OnAnimatorMove acts only while grounded, so clearing this and root motion stops
                // root motion from overwriting the jump velocity.
                m_IsGrounded = false;
                m_Animator.applyRootMotion = false;
                m_GroundCheckDistance = 0.15f;
            }
        }

        void ApplyExtraTurnRotation()
        {
            // help the character turn faster (this is in addition to root rotation in the animation)
            float turnSpeed = Mathf.Lerp(m_StationaryTurnSpeed, m_MovingTurnSpeed, m_ForwardAmount);
            transform.Rotate(0, m_TurnAmount * turnSpeed * Time.deltaTime, 0);
        }

        /// <summary>
        /// Unity calls this instead of applying root motion itself.
        /// </summary>
        public void OnAnimatorMove()
        {
            // we implement this function to override the default root motion.
            // this allows us to modify the positional speed before it's applied.
            if (m_IsGrounded && Time.deltaTime > 0)
            {
                // Displacement over time gives a velocity, e.g. 0.05 m in 0.02 s with multiplier 2
                // gives 5 m/s; the deltaTime > 0 check avoids dividing by zero.
                Vector3 v = (m_Animator.deltaPosition * m_MoveSpeedMultiplier) / Time.deltaTime;

                // we preserve the existing y part of the current velocity.
                v.y = m_Rigidbody.velocity.y;
                // Vertical speed is kept, so gravity and jumps are not cancelled by root motion.
                m_Rigidbody.velocity = v;
            }
        }


        void CheckGroundStatus()
        {
            // A probe length of exactly 0.01 is set back to 0.15.
            if (m_GroundCheckDistance == 0.01f) m_GroundCheckDistance = 0.15f;
            RaycastHit hitInfo;
            // 0.1f is a small offset to start the ray from inside the character
            // it is also good to note that the transform position in the sample assets is at the base of the character
            if (Physics.Raycast(transform.position + (Vector3.up * 0.1f), Vector3.down, out hitInfo, m_GroundCheckDistance))
            {
                m_GroundNormal = hitInfo.normal;
                // Objects tagged coin do not count as ground: standing on one leaves the character
                // airborne with a flat normal.
                if (hitInfo.collider.gameObject.tag != "coin")
                {
                    m_IsGrounded = true;
                    m_Animator.applyRootMotion = true;
                }
                else
                {
                    m_IsGrounded = false;
                    m_GroundNormal = Vector3.up;
                }
            }
            else
            {
                m_IsGrounded = false;
                m_GroundNormal = Vector3.up;
            }
        }

        /// <summary>
        /// In the select scene this sets a faster animation and a 1.7 ground multiplier; elsewhere
        /// it resets only the animation speed, leaving movement speed to Update's stage rules.
        /// </summary>
        private void Handan()
        {
            if (GManager.instance.SelectScene)
            {
                m_AnimSpeedMultiplier = 3.5f;
                m_MoveSpeedMultiplier = 1.7f;
            }
            else
            {
                m_AnimSpeedMultiplier = 1f;
            }
        }

        /// <summary>
        /// WThirdPersonUserControl calls this every physics step, so these values replace Handan's
        /// 1.7 there.
        /// </summary>
        public void SuperRun(bool run)
        {
            if (run) m_MoveSpeedMultiplier = 3.4f;
            else m_MoveSpeedMultiplier = 1.7f;
        }

        /// <summary>
        /// Type 1 sets jump power, type 2 sets animation speed, and type 999 starts superDash and
        /// ignores amount; any other type only logs a warning.
        /// </summary>
        public void powerChange(int type, float amount)
        {
            switch (type)
            {
                case 1:
                    m_JumpPower = amount;
                    break;

                case 2:
                    m_AnimSpeedMultiplier = amount;
                    break;

                case 999:
                    StartCoroutine(superDash());
                    break;

                default:
                    Debug.LogWarning("関数powerChangeの引数をミスってます");
                    break;
            }
        }

        /// <summary>
        /// Sets jump power to 10, not to the inspector value.
        /// </summary>
        public void retu()
        {
            m_JumpPower = 10f;
            m_AnimSpeedMultiplier = 1;
        }

        /// <summary>
        /// Launches straight up with x and z cleared, then 0.2 s later sets x to -20, keeping
        /// whatever y and z it has by then.
        /// </summary>
        IEnumerator superDash()
        {
            m_Rigidbody.velocity = new Vector3(0f, m_JumpPower + 2f, 0f);
            yield return new WaitForSeconds(0.2f);

            m_Rigidbody.velocity = new Vector3(-20f, m_Rigidbody.velocity.y , m_Rigidbody.velocity.z);
        }
    }
}
