/*
 * A touch joystick whose behaviour depends on its GameObject name: "Jpad" drives movement axes and
 * "JpadLook" rotates a first-person view through playerControl. On enable it records its resting
 * screen position and registers virtual axes with CrossPlatformInputManager, which OnDisable
 * removes. For "Jpad", OnPointerDown stores the press and Update recomputes the axes from it every
 * frame until a drag begins or the pointer lifts, after which OnDrag sets them. For "JpadLook",
 * each drag step sends the movement since the previous step to the controller and moves the pad
 * under the finger.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityStandardAssets.Characters.FirstPerson;

namespace UnityStandardAssets.CrossPlatformInput
{
    public class Jpad : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler, IBeginDragHandler, IEndDragHandler{
        public enum AxisOption
        {
            Both,
            OnlyHorizontal,
            OnlyVertical
        }
        /// <summary>
        /// Pixel offset that maps to a full axis value of 1. Offsets are clamped to a circle of
        /// this radius.
        /// </summary>
        public int MovementRange = 100;
        public AxisOption axesToUse = AxisOption.Both;
		public string horizontalAxisName;
        public string verticalAxisName;
		/// <summary>
		/// Resting screen position captured in OnEnable. Move offsets are measured from it, and the
		/// pad returns here on release.
		/// </summary>
		public Vector3 m_StartPos;
		private Vector3 jPadOriginPos;
		private bool m_UseX;
        private bool m_UseY;
		private CrossPlatformInputManager.VirtualAxis m_HorizontalVirtualAxis;
        private CrossPlatformInputManager.VirtualAxis m_VerticalVirtualAxis;
		private bool isDraging = false;
        /// <summary>
        /// Set only between pointer down and drag start or pointer up. While it is non-null, Update
        /// polls its position.
        /// </summary>
        PointerEventData PressData;
		GameObject uprightBtn;
		GameObject upleftBtn;

		/// <summary>
		/// Previous pointer position of the look pad, so each drag step yields only incremental
		/// movement.
		/// </summary>
		Vector3 jLookStartPos;
		public JfirstPersonController playerControl;
		RectTransform rtf;
		public GameObject lookPad;

        void Awake()
        {
			
        }

        void Start()
        {
            // The diagonal UpRight and UpLeft buttons start hidden and appear once the pad is
            // pushed upward.
            if(this.name == "Jpad") {
                uprightBtn = GameObject.Find("UpRight");
                upleftBtn = GameObject.Find("UpLeft");
                setCrossBtnActive(false);
            } else if(this.name == "JpadLook") {

            }
        }
        void OnEnable()
        {
            m_StartPos = transform.position;
            CreateVirtualAxes();
        }

        void UpdateVirtualAxes(Vector3 value)
        {
            // Example: with start (500,200), value (500,280) and range 100, delta becomes (0,-80),
            // y is flipped to 80, and 80/100 gives a vertical value of 0.8. The horizontal value
            // equals (value.x - start.x)/range.
            var delta = m_StartPos - value;
            delta.y = -delta.y;
			delta /= MovementRange;
            if (m_UseX)
            {
                m_HorizontalVirtualAxis.Update(-delta.x);
            }

            if (m_UseY)
            {
                m_VerticalVirtualAxis.Update(delta.y);
            }
        }

        void CreateVirtualAxes()
        {
            // set axes to use
            m_UseX = (axesToUse == AxisOption.Both || axesToUse == AxisOption.OnlyHorizontal);
            m_UseY = (axesToUse == AxisOption.Both || axesToUse == AxisOption.OnlyVertical);

            // create new axes based on axes to use
            if (m_UseX)
            {
                m_HorizontalVirtualAxis = new CrossPlatformInputManager.VirtualAxis(horizontalAxisName);
                CrossPlatformInputManager .RegisterVirtualAxis(m_HorizontalVirtualAxis);
            }
            if (m_UseY)
            {
                m_VerticalVirtualAxis = new CrossPlatformInputManager.VirtualAxis(verticalAxisName);
                CrossPlatformInputManager.RegisterVirtualAxis(m_VerticalVirtualAxis);
            }
        }

		void Update() {
			if(this.name == "Jpad" && PressData != null) {
				UpdatePressAxes();
			}
		}

		void FixedUpdate() {
		}


		// drag start
        public void OnDrag(PointerEventData data)
        {
			Vector3 delta = Vector3.zero;
			float dragX = 0.0f;
			float dragY = 0.0f;
            if (m_UseX)
            {
				// The move pad measures from its resting position. The look pad measures from the
				// previous drag event instead.
				dragX = (data.position.x - m_StartPos.x);
				if(this.name == "JpadLook") {
					dragX = (data.position.x - jLookStartPos.x);
				}
                delta.x = dragX;
            }

            if (m_UseY)
            {
				dragY = (data.position.y - m_StartPos.y);
				if(this.name == "JpadLook") {
					dragY = (data.position.y - jLookStartPos.y);
				}
                delta.y = dragY;
            }
			if(this.name == "JpadLook") {
				// View rotation gets raw, unclamped pixel deltas, not axis values.
				playerControl.RotateView(dragX, dragY);
				playerControl.UpdateCameraPosition(0);
			}

			// Clamping keeps the axes within unit magnitude. For example, an offset of (300,400)
			// with range 100 becomes (60,80).
			Vector3 newPos = Vector3.ClampMagnitude(new Vector3(delta.x, delta.y, delta.z), MovementRange) + m_StartPos;
			UpdateVirtualAxes(newPos);
			// A raw upward offset of 80 pixels or more reveals the diagonal buttons. They hide
			// again only on pointer up.
			if(delta.y >= 80) {
				if(this.name == "Jpad") {
					setCrossBtnActive(true);
				}
			}
			
			if(this.name == "JpadLook") {
				// Moving the baseline to the finger makes the next OnDrag see only the new motion.
				transform.position = data.position;
				jLookStartPos = data.position;
			}
        }

		public void OnBeginDrag(PointerEventData eventData) {
			isDraging = true;
			if(this.name == "Jpad") {
				// Once dragging begins, OnDrag sets the axes, so polling stops.
				PressData = null;
			} else if(this.name == "JpadLook") {
				jLookStartPos = transform.position;
			}
		}

		public void OnEndDrag(PointerEventData eventData) {
			isDraging = false;
			if(this.name == "JpadLook") {
				// The look pad snaps back and its axes are reset to zero.
				transform.position = m_StartPos;
				UpdateVirtualAxes(m_StartPos);
				jLookStartPos = m_StartPos;
			}
		}

        public void OnPointerUp(PointerEventData data) 
        {
			transform.position = m_StartPos;
			UpdateVirtualAxes(m_StartPos);
			if(this.name == "Jpad") {
				PressData = null;
				setCrossBtnActive(false);
			} else if(this.name == "JpadLook") {
				transform.position = m_StartPos;
				// Shows lookPad again after OnPointerDown hid it.
				lookPad.gameObject.SetActive(true);
			}
        }


        public void OnPointerDown(PointerEventData data) 
        {
			if(this.name == "Jpad") {
				PressData = data;
			} else if(this.name == "JpadLook") {
				transform.position = data.position;
				lookPad.gameObject.SetActive(false);
			}

			// A press landing on an object named Up reveals the diagonal buttons at once.
			var pressedName = data.pointerCurrentRaycast.gameObject.name;
			if(pressedName == "Up") {
				setCrossBtnActive(true);
			}
        }

        private void UpdatePressAxes()
        {
			PointerEventData data = PressData;
			
			Vector3 delta = Vector3.zero;
			if (m_UseX)
			{
				// Offsets are truncated to whole pixels. Because the held press is read every
				// frame, a finger resting off-centre keeps the axes deflected without dragging.
				delta.x = (int)(data.position.x - m_StartPos.x);
			}

			if (m_UseY)
			{
				delta.y = (int)(data.position.y - m_StartPos.y);
			}
			Vector3 newPos = Vector3.ClampMagnitude(new Vector3(delta.x, delta.y, delta.z), MovementRange) + m_StartPos;
			UpdateVirtualAxes(newPos);
        }

		void setCrossBtnActive(bool value) {
			// Only the move pad looks up the buttons in Start, so other pads leave them untouched.
			if(this.name != "Jpad") {
				return;
			}
			uprightBtn.SetActive(value);
			upleftBtn.SetActive(value);
		}


        void OnDisable()
        {
			// Clearing the press stops Update polling. Axes are removed under the same m_UseX and
			// m_UseY flags that created them.
			PressData = null;
            // remove the joysticks from the cross platform input
            if (m_UseX)
            {
                m_HorizontalVirtualAxis.Remove();
            }
            if (m_UseY)
            {
                m_VerticalVirtualAxis.Remove();
            }
        }

		/// <summary>
		/// True between OnBeginDrag and OnEndDrag, whatever the pad's name.
		/// </summary>
		public bool getLookDraging() {
			return isDraging;
		}
    }
}
