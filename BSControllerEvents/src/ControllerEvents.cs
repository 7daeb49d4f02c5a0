/*
 * Turns controller input read through Unity's legacy Input class into UnityEvents assigned in the
 * inspector, with one component each for press, release and hold. Each component's Start pairs its
 * event fields with joystick key codes by index in two parallel arrays. Update walks those arrays
 * every frame and invokes an event when its key is in the wanted state. The two grip events have a
 * second source, one input axis per hand, which Update checks after the button loop so that a
 * frame where the grip button already fired does not invoke again. The press and release
 * components keep the previous frame's axis values to detect edges, while the hold component keeps
 * no state, and all three use the same mapping, so editing it means editing all three.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

namespace BSControllerEvents
{
    /// <summary>
    /// This is the component that needs to be added to an object to make use of the events.
    /// For documentation on most of these events, I suggest looking at the page on OpenVR-SDK.
    /// https://github.com/ValveSoftware/openvr/wiki/SteamVR-Input
    /// </summary>
    [AddComponentMenu("Controller Events/Old Press %#&p", 1)]
    internal class ControllerEventsOpenVRDown : MonoBehaviour {

        /// <summary>
        /// The order of these fields does not matter, because Start alone defines which key code
        /// each event is paired with.
        /// </summary>
        public UnityEvent LeftTrackpadTouching;
        public UnityEvent LeftTrackpadPressed;
        public UnityEvent LeftTriggerPulled;
        public UnityEvent LeftMenuButtonOrXPressed;
        public UnityEvent LeftGripButtonOrHandTrigger;
        public UnityEvent RightTrackpadTouching;
        public UnityEvent RightTrackpadPressed;
        public UnityEvent RightTriggerPulled;
        public UnityEvent RightMenuButtonOrAPressed;
        public UnityEvent RightGripButtonOrHandTrigger;
        public UnityEvent OculusButtonY;
        public UnityEvent OculusButtonB;
        public UnityEvent OculusLeftThumbRestTouched;
        public UnityEvent OculusRightThumbRestTouched;

        /// <summary>
        /// Parallel to buttons, so the event at index i is invoked for the key code at index i; it
        /// is filled in Start, so it holds the UnityEvent objects the fields referenced at that
        /// moment.
        /// </summary>
        private UnityEvent[] events;
        private KeyCode[] buttons;
        /// <summary>
        /// Axis value from the previous Update, used to find the frame the grip axis crosses zero;
        /// it starts at 0, so an axis already above zero on the first frame counts as a rise.
        /// </summary>
        private float lastLeftGrip;
        private float lastRightGrip;

        public void Start()
        {
            // The grip events sit at the end, at indices 12 and 13, paired with the last two key
            // codes, so any entry added to one array must go at the same position in the other.
            events = new UnityEvent[] {
                LeftTrackpadTouching, LeftTrackpadPressed, LeftTriggerPulled, LeftMenuButtonOrXPressed, RightTrackpadTouching, RightTrackpadPressed, RightTriggerPulled, RightMenuButtonOrAPressed, OculusButtonY, OculusButtonB, OculusLeftThumbRestTouched, OculusRightThumbRestTouched, LeftGripButtonOrHandTrigger, RightGripButtonOrHandTrigger };

            // The last two codes read buttons 11 and 12 of the first joystick only, while the
            // others match that button number on any joystick.
            buttons = new KeyCode[] {
                KeyCode.JoystickButton16, KeyCode.JoystickButton8, KeyCode.JoystickButton14, KeyCode.JoystickButton2, KeyCode.JoystickButton17, KeyCode.JoystickButton9, KeyCode.JoystickButton15, KeyCode.JoystickButton0, KeyCode.JoystickButton3, KeyCode.JoystickButton1, KeyCode.JoystickButton18, KeyCode.JoystickButton19, KeyCode.Joystick1Button11, KeyCode.Joystick1Button12 };
        }

        public void Update()
        {
            // Both arrays hold 14 entries, so this holds unless one list is edited without the
            // other, in which case no button events fire at all.
            if (events.Length == buttons.Length)
            {
                for (int i = 0; i < buttons.Length; i++)
                {
                    // GetKeyDown is true only on the frame the key goes down, so holding a button
                    // invokes its event once.
                    if (Input.GetKeyDown(buttons[i]) && events[i] != null)
                        events[i].Invoke();
                }
            }
            
            
            // The grip event can also fire from this axis, on the frame its value rises above
            // zero, unless the grip button went down in the same frame and has fired it already.
            float leftGrip = Input.GetAxis("11th axis");
            float rightGrip = Input.GetAxis("12th axis");
            // Example: axis readings of 0, 0.4 and 0.8 over three frames invoke once, on the
            // second frame, where 0.4 > 0 and the previous 0 <= 0; on the third frame the previous
            // 0.4 blocks it.
            if (leftGrip > 0 && lastLeftGrip <= 0 && !Input.GetKeyDown(KeyCode.Joystick1Button11) && LeftGripButtonOrHandTrigger != null)
                LeftGripButtonOrHandTrigger.Invoke();

            if (rightGrip > 0 && lastRightGrip <= 0 && !Input.GetKeyDown(KeyCode.Joystick1Button12) && RightGripButtonOrHandTrigger != null)
                RightGripButtonOrHandTrigger.Invoke();

            // Stored after both checks so the next frame compares against this frame's reading.
            lastLeftGrip = leftGrip;
            lastRightGrip = rightGrip;
        }
    }

    /// <summary>
    /// Same mapping as the press component, but button events fire on the frame of release, and
    /// the grip axis checks below on the frame the axis is let go.
    /// </summary>
    [AddComponentMenu("Controller Events/Old Release %#&r", 3)]
    internal class ControllerEventsOpenVRUp : MonoBehaviour
    {

        /// <summary>
        /// Same fields and pairing as the press component, but each event fires when its paired key
        /// comes up.
        /// </summary>
        public UnityEvent LeftTrackpadTouching;
        public UnityEvent LeftTrackpadPressed;
        public UnityEvent LeftTriggerPulled;
        public UnityEvent LeftMenuButtonOrXPressed;
        public UnityEvent LeftGripButtonOrHandTrigger;
        public UnityEvent RightTrackpadTouching;
        public UnityEvent RightTrackpadPressed;
        public UnityEvent RightTriggerPulled;
        public UnityEvent RightMenuButtonOrAPressed;
        public UnityEvent RightGripButtonOrHandTrigger;
        public UnityEvent OculusButtonY;
        public UnityEvent OculusButtonB;
        public UnityEvent OculusLeftThumbRestTouched;
        public UnityEvent OculusRightThumbRestTouched;

        private UnityEvent[] events;
        private KeyCode[] buttons;
        /// <summary>
        /// Previous axis value; since it starts at 0, the release check cannot fire until the axis
        /// has first read above zero.
        /// </summary>
        private float lastLeftGrip;
        private float lastRightGrip;

        public void Start()
        {
            events = new UnityEvent[] {
                LeftTrackpadTouching, LeftTrackpadPressed, LeftTriggerPulled, LeftMenuButtonOrXPressed, RightTrackpadTouching, RightTrackpadPressed, RightTriggerPulled, RightMenuButtonOrAPressed, OculusButtonY, OculusButtonB, OculusLeftThumbRestTouched, OculusRightThumbRestTouched, LeftGripButtonOrHandTrigger, RightGripButtonOrHandTrigger };

            buttons = new KeyCode[] {
                KeyCode.JoystickButton16, KeyCode.JoystickButton8, KeyCode.JoystickButton14, KeyCode.JoystickButton2, KeyCode.JoystickButton17, KeyCode.JoystickButton9, KeyCode.JoystickButton15, KeyCode.JoystickButton0, KeyCode.JoystickButton3, KeyCode.JoystickButton1, KeyCode.JoystickButton18, KeyCode.JoystickButton19, KeyCode.Joystick1Button11, KeyCode.Joystick1Button12 };
        }

        public void Update()
        {
            if (events.Length == buttons.Length)
            {
                for (int i = 0; i < buttons.Length; i++)
                {
                    // GetKeyUp is true only on the frame the key is released.
                    if (Input.GetKeyUp(buttons[i]) && events[i] != null)
                        events[i].Invoke();
                }
            }

            // The axis fires on the frame its value falls back to zero, unless the grip button went
            // up in the same frame and has fired it already.
            float leftGrip = Input.GetAxis("11th axis");
            float rightGrip = Input.GetAxis("12th axis");
            // Example: readings of 0.7, 0.2 and 0 invoke once, on the third frame, where 0 <= 0
            // and the previous 0.2 > 0; a negative reading also counts as let go.
            if (leftGrip <= 0 && lastLeftGrip > 0 && !Input.GetKeyUp(KeyCode.Joystick1Button11) && LeftGripButtonOrHandTrigger != null)
                LeftGripButtonOrHandTrigger.Invoke();

            if (rightGrip <= 0 && lastRightGrip > 0 && !Input.GetKeyUp(KeyCode.Joystick1Button12) && RightGripButtonOrHandTrigger != null)
                RightGripButtonOrHandTrigger.Invoke();

            lastLeftGrip = leftGrip;
            lastRightGrip = rightGrip;
        }
    }




    /// <summary>
    /// Same mapping again, but each paired key or grip axis that is down invokes its event on every
    /// frame it stays down, so listeners run once per frame while it is held.
    /// </summary>
    [AddComponentMenu("Controller Events/Old Hold %#&h", 2)]
    internal class ControllerEventsOpenVRPressed : MonoBehaviour
    {

        public UnityEvent LeftTrackpadTouching;
        public UnityEvent LeftTrackpadPressed;
        public UnityEvent LeftTriggerPulled;
        public UnityEvent LeftMenuButtonOrXPressed;
        public UnityEvent LeftGripButtonOrHandTrigger;
        public UnityEvent RightTrackpadTouching;
        public UnityEvent RightTrackpadPressed;
        public UnityEvent RightTriggerPulled;
        public UnityEvent RightMenuButtonOrAPressed;
        public UnityEvent RightGripButtonOrHandTrigger;
        public UnityEvent OculusButtonY;
        public UnityEvent OculusButtonB;
        public UnityEvent OculusLeftThumbRestTouched;
        public UnityEvent OculusRightThumbRestTouched;

        private UnityEvent[] events;
        private KeyCode[] buttons;

        public void Start()
        {
            events = new UnityEvent[] {
                LeftTrackpadTouching, LeftTrackpadPressed, LeftTriggerPulled, LeftMenuButtonOrXPressed, RightTrackpadTouching, RightTrackpadPressed, RightTriggerPulled, RightMenuButtonOrAPressed, OculusButtonY, OculusButtonB, OculusLeftThumbRestTouched, OculusRightThumbRestTouched, LeftGripButtonOrHandTrigger, RightGripButtonOrHandTrigger };

            buttons = new KeyCode[] {
                KeyCode.JoystickButton16, KeyCode.JoystickButton8, KeyCode.JoystickButton14, KeyCode.JoystickButton2, KeyCode.JoystickButton17, KeyCode.JoystickButton9, KeyCode.JoystickButton15, KeyCode.JoystickButton0, KeyCode.JoystickButton3, KeyCode.JoystickButton1, KeyCode.JoystickButton18, KeyCode.JoystickButton19, KeyCode.Joystick1Button11, KeyCode.Joystick1Button12 };
        }

        public void Update()
        {
            if (events.Length == buttons.Length)
            {
                for (int i = 0; i < buttons.Length; i++)
                {
                    // GetKey stays true for as long as the key is held.
                    if (Input.GetKey(buttons[i]) && events[i] != null)
                        events[i].Invoke();
                }
            }

            // The axis fires on every frame it is above zero, unless the grip button is held and
            // has fired it already.
            if (Input.GetAxis("11th axis") > 0 && !Input.GetKey(KeyCode.Joystick1Button11) && LeftGripButtonOrHandTrigger != null)
                LeftGripButtonOrHandTrigger.Invoke();

            // No previous value is kept here, because the check depends only on the current
            // frame's reading.
            if (Input.GetAxis("12th axis") > 0 && !Input.GetKey(KeyCode.Joystick1Button12) && RightGripButtonOrHandTrigger != null)
                RightGripButtonOrHandTrigger.Invoke();
        }
    }
}
