using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

namespace UnityStandardAssets.Characters.FirstPerson
{
    /// <summary>
    /// Moves the player's character with its CharacterController from the virtual axes that Jpad
    /// feeds. Only the local copy moves: a single game, or the PhotonView's owner in a room.
    /// </summary>
    public class JfirstPersonController : MonoBehaviour
    {
        public bool isControllable;     // set when the character is spawned
        public bool controlEnable;      // set when the countdown ends
        public bool isCeremony;         // set at the finish: no more moving, the Win animation plays

        [SerializeField] private float m_WalkSpeed = 2f;
        [SerializeField] private float m_GravityMultiplier = 2f;
        [SerializeField] private float m_StickToGroundForce = 10f;
        [SerializeField] private float m_LookSensitivity = 0.5f;

        protected Transform myTransform;
        private CharacterController m_CharacterController;
        private Animator m_Animator;
        private PhotonView m_PhotonView;
        private float m_NormalWalkSpeed;
        private Vector3 m_MoveDir = Vector3.zero;
        private bool m_PreviouslyGrounded = true;
        private Vector3 m_StartPosition;
        private Quaternion m_StartRotation;

        public virtual void Start()
        {
            myTransform = transform;
            m_CharacterController = GetComponent<CharacterController>();
            m_Animator = GetComponent<Animator>();
            m_PhotonView = GetComponent<PhotonView>();
            m_NormalWalkSpeed = m_WalkSpeed;
            // The spawn point, where SetInitializePosition puts the player back.
            m_StartPosition = myTransform.position;
            m_StartRotation = myTransform.rotation;
        }

        private void Update()
        {
            if (!isControllable || (m_PhotonView != null && PhotonNetwork.inRoom && !m_PhotonView.isMine))
            {
                return;
            }

            Vector2 input = Vector2.zero;
            if (controlEnable && !isCeremony)
            {
                input = new Vector2(CrossPlatformInputManager.GetAxis("Horizontal"), CrossPlatformInputManager.GetAxis("Vertical"));
                if (input.sqrMagnitude > 1)
                {
                    input.Normalize();
                }
            }

            // Forward and sideways as the character faces; gravity pulls while it is in the air.
            Vector3 desiredMove = myTransform.forward * input.y + myTransform.right * input.x;
            m_MoveDir.x = desiredMove.x * m_WalkSpeed;
            m_MoveDir.z = desiredMove.z * m_WalkSpeed;
            if (m_CharacterController.isGrounded)
            {
                m_MoveDir.y = -m_StickToGroundForce;
            }
            else
            {
                m_MoveDir += Physics.gravity * m_GravityMultiplier * Time.deltaTime;
            }
            m_CharacterController.Move(m_MoveDir * Time.deltaTime);

            CharacterAniState aniState = CharacterAniState.Idle;
            if (isCeremony)
            {
                aniState = CharacterAniState.Win;
            }
            else if (!m_CharacterController.isGrounded)
            {
                aniState = CharacterAniState.JumpAir;
            }
            else if (!m_PreviouslyGrounded)
            {
                aniState = CharacterAniState.JumpEnd;
            }
            else if (input != Vector2.zero)
            {
                // The Fast skill raises the walk speed, which shows as running.
                aniState = (m_WalkSpeed > m_NormalWalkSpeed) ? CharacterAniState.Run : CharacterAniState.Walk;
            }
            m_PreviouslyGrounded = m_CharacterController.isGrounded;
            m_Animator.SetInteger(global::CharacterAniState.AnimationParamName, (int)aniState);
        }

        // Nothing to do on a hit here; subclasses add their own handling.
        public virtual void OnControllerColliderHit(ControllerColliderHit hit)
        {
        }

        public void SetWalkSpeed(float speed)
        {
            m_WalkSpeed = speed;
        }

        public void SetInitializePosition()
        {
            myTransform.position = m_StartPosition;
            myTransform.rotation = m_StartRotation;
            m_MoveDir = Vector3.zero;
        }

        // This controller has no head bob; Main only ever turns it off.
        public void SetHeadBob(bool value)
        {
        }

        // The look pad's drag turns the character, and the camera with it; y is not used because
        // the camera keeps its tilt.
        public void RotateView(float x, float y)
        {
            myTransform.Rotate(0f, x * m_LookSensitivity, 0f);
        }

        // The camera is the character's child in a game (Main.SetCameraObject), so it turns and moves
        // with it; with no head bob there is nothing more to place.
        public void UpdateCameraPosition(float speed)
        {
        }
    }
}
