/*
 * Provides one component that maps fourteen joystick buttons to UnityEvents and fires them on
 * press, hold or release, according to a setting chosen in the inspector. Start pairs each event
 * field with the key code that has the same number in its name, and Update polls those keys every
 * frame. Unlike the separate press, release and hold components, it reads no grip axis.
 */
using UnityEngine;
using UnityEngine.Events;

namespace BSControllerEvents
{
    /// <summary>
    /// This is the component that needs to be added to an object to make use of the events.
    /// For documentation on most of these events, I suggest looking at the page on OpenVR-SDK.
    /// https://github.com/ValveSoftware/openvr/wiki/SteamVR-Input
    /// </summary>
    [AddComponentMenu("Controller Events/New %#&a")]
    internal class ControllerEventsAll : MonoBehaviour {

        /// <summary>
        /// Chooses which Input query Update uses: GetKeyDown for Press, GetKey for Hold, GetKeyUp
        /// for Release.
        /// </summary>
        public enum EventType
        {
            Press, Hold, Release
        }

        [Header("This field designates if the events should fire when the player presses the button, holds it, or releases it.")]
        public EventType eventType;

        /// <summary>
        /// The headers above each field label the controller input that reaches that button number,
        /// and the digits in the field name give the joystick button it is paired with in Start.
        /// </summary>
        [Header("Vive: Right Menu Button")]
        [Header("Oculus: A Button")]

        public UnityEvent Button00;

        [Header("Oculus: B Button")]
        public UnityEvent Button01;

        [Header("Vive: Left Menu Button")]
        [Header("Oculus: X Button")]
        public UnityEvent Button02;

        [Header("Oculus: Y Button")]
        public UnityEvent Button03;

        [Header("WinMR: Left Menu Button")]
        public UnityEvent Button06;

        [Header("Oculus: Start Button")]
        [Header("WinMR: Right Menu Button")]
        public UnityEvent Button07;

        [Header("Vive: Left  Trackpad Pressed")]
        [Header("Oculus: Left Thumbstick Pressed")]
        [Header("WinMR: Left Thumbstick Pressed")]
        public UnityEvent Button08;

        [Header("Vive: Right Trackpad Pressed")]
        [Header("Oculus: Right Thumbstick Pressed")]
        [Header("WinMR: Right Thumbstick Pressed")]
        public UnityEvent Button09;

        [Header("Vive: Left Trigger Pulled")]
        [Header("Oculus: Left Trigger Pulled")]
        [Header("WinMR: Left Trigger Pulled")]
        public UnityEvent Button14;

        [Header("Vive: Right Trigger Pulled")]
        [Header("Oculus: Right Trigger Pulled")]
        [Header("WinMR: Right Trigger Pulled")]
        public UnityEvent Button15;

        [Header("Vive: Left Trackpad Touched")]
        [Header("Oculus: Left Thumbstick Touched")]
        [Header("WinMR: Left Touchpad Pressed")]
        public UnityEvent Button16;

        [Header("Vive: Right Trackpad Touched")]
        [Header("Oculus: Right Thumbstick Touched")]
        [Header("WinMR: Right Touchpad Pressed")]
        public UnityEvent Button17;

        [Header("Oculus: Left Thumb Rest Touched")]
        [Header("WinMR: Left Touchpad Touched")]
        public UnityEvent Button18;

        [Header("Oculus: Right Thumb Rest Touched")]
        [Header("WinMR: Right Touchpad Touched")]
        public UnityEvent Button19;
        
        /// <summary>
        /// Parallel arrays filled in Start, where the event at index i fires for the key code at
        /// index i.
        /// </summary>
        private UnityEvent[] events;
        private KeyCode[] buttons;

        public void Start()
        {
            events = new UnityEvent[] {
                Button00, Button01, Button02, Button03, Button06, Button07, Button08, Button09, Button14, Button15, Button16, Button17, Button18, Button19 };

            // Each code here matches its button on any connected joystick, and the order must
            // follow the events array, e.g. index 4 pairs Button06 with JoystickButton6.
            buttons = new KeyCode[] {
                KeyCode.JoystickButton0, KeyCode.JoystickButton1, KeyCode.JoystickButton2, KeyCode.JoystickButton3, KeyCode.JoystickButton6, KeyCode.JoystickButton7, KeyCode.JoystickButton8, KeyCode.JoystickButton9, KeyCode.JoystickButton14, KeyCode.JoystickButton15, KeyCode.JoystickButton16, KeyCode.JoystickButton17, KeyCode.JoystickButton18, KeyCode.JoystickButton19 };
        }

        public void Update()
        {
            // Both arrays hold 14 entries; if they drift apart, Update fires nothing.
            if (events.Length == buttons.Length)
            {
                for (int i = 0; i < buttons.Length; i++)
                {
                    // eventType is read again on every pass, so changing it at runtime takes
                    // effect on the next Update.
                    bool exists = events[i] != null;

                    // Only one of these three checks can match, since eventType holds a single
                    // value.
                    if (eventType == EventType.Press && (Input.GetKeyDown(buttons[i])) && exists)
                        events[i].Invoke();

                    // Hold invokes on every frame the button stays down, so listeners run once per
                    // frame.
                    if (eventType == EventType.Hold && (Input.GetKey(buttons[i])) && exists)
                        events[i].Invoke();

                    if (eventType == EventType.Release && (Input.GetKeyUp(buttons[i])) && exists)
                        events[i].Invoke();
                }
            }
        }
    }
}
