/*
 * Each test puts one BSControllerEvents component on a fresh tracked GameObject and wires its
 * UnityEvent fields so that each firing appends the field's name to _fired. It then feeds frames
 * through the stub Input and EngineLoop and compares the space-joined names that fired in each
 * frame. EngineTest clears the held keys before each test and destroys the tracked objects after
 * it, so no component from one test still updates in the next.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BSControllerEvents;
using UnityEngine;
using Xunit;

public class ControllerEventsTests : EngineTest
{
    /// <summary>
    /// The button each old component's event belongs to, as ControllerEventsAll's headers name them.
    /// </summary>
    private static readonly Dictionary<string, KeyCode> OldButtons = new Dictionary<string, KeyCode>
    {
        ["LeftTrackpadTouching"] = KeyCode.JoystickButton16, ["LeftTrackpadPressed"] = KeyCode.JoystickButton8,
        ["LeftTriggerPulled"] = KeyCode.JoystickButton14, ["LeftMenuButtonOrXPressed"] = KeyCode.JoystickButton2,
        ["LeftGripButtonOrHandTrigger"] = KeyCode.Joystick1Button11, ["RightTrackpadTouching"] = KeyCode.JoystickButton17,
        ["RightTrackpadPressed"] = KeyCode.JoystickButton9, ["RightTriggerPulled"] = KeyCode.JoystickButton15,
        ["RightMenuButtonOrAPressed"] = KeyCode.JoystickButton0, ["RightGripButtonOrHandTrigger"] = KeyCode.Joystick1Button12,
        ["OculusButtonY"] = KeyCode.JoystickButton3, ["OculusButtonB"] = KeyCode.JoystickButton1,
        ["OculusLeftThumbRestTouched"] = KeyCode.JoystickButton18, ["OculusRightThumbRestTouched"] = KeyCode.JoystickButton19,
    };

    /// <summary>
    /// Events are kept in the order they fired; Frame clears this list first, so it only ever holds
    /// one frame's events.
    /// </summary>
    private readonly List<string> _fired = new List<string>();

    private MonoBehaviour Add(Type type)
    {
        var controller = Track(new GameObject("Controller"))[0];
        // AddComponent is generic, so calling it for a type known only at run time needs
        // MakeGenericMethod; the cast holds because every type under test is a MonoBehaviour.
        var component = (MonoBehaviour)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(controller, null);
        // Wire puts a fresh UnityEvent into every field, so a test that nulls a field must do it
        // after this call, as UnassignedEventFieldIsSkipped does.
        Host.Wire(component, _fired.Add);
        return component;
    }

    /// <summary>
    /// Runs one frame and gives the events that fired in it.
    /// </summary>
    private string Frame(KeyCode[] held, Dictionary<string, float> axes = null)
    {
        _fired.Clear();
        Input.SetFrame(held, axes);
        EngineLoop.RunFrame();
        return string.Join(" ", _fired);
    }

    /// <summary>
    /// Holds the key for two frames, then lets it go, and gives what fired in each of the three frames.
    /// </summary>
    private string[] PressHoldRelease(KeyCode key)
    {
        // SetFrame moves the previous held set into _heldBefore, so for key K: frame 1 gives
        // GetKeyDown(K), frame 2 gives GetKey(K) only, and frame 3 gives GetKeyUp(K).
        return new[] { Frame(new[] { key }), Frame(new[] { key }), Frame(new KeyCode[0]) };
    }

    [Theory]
    [InlineData(typeof(ControllerEventsOpenVRDown), true, false, false)]
    [InlineData(typeof(ControllerEventsOpenVRPressed), true, true, false)]
    [InlineData(typeof(ControllerEventsOpenVRUp), false, false, true)]
    public void OldComponentFiresEachEventForItsOwnButton(Type type, bool press, bool hold, bool release)
    {
        Add(type);
        // For Pressed, the flags (true, true, false) expect [field, field, ""]; any other field
        // firing for this key would add its name to the joined string and fail the match.
        foreach (var (field, key) in OldButtons)
            Assert.Equal(new[] { press, hold, release }.Select(f => f ? field : ""), PressHoldRelease(key));
    }

    [Theory]
    [InlineData(typeof(ControllerEventsOpenVRDown), "Left", "Right", "", "Left", "")]
    [InlineData(typeof(ControllerEventsOpenVRPressed), "Left", "Left Right", "", "Left", "")]
    [InlineData(typeof(ControllerEventsOpenVRUp), "", "", "Left Right", "", "Left")]
    public void GripAxesFireTheGripEventsAsTheButtonsDoButNotTwiceInAFrame(Type type, params string[] expected)
    {
        Add(type);
        var none = new KeyCode[0];
        // The 11th axis stands for the left grip and the 12th for the right; the rows show 0.5 and
        // 1 counting as pressed and 0 and -1 as released, so the right grip going from 1 to -1 in
        // frame 3 is its release.
        var frames = new[] {
            Frame(none, new Dictionary<string, float> { ["11th axis"] = 0.5f }),
            Frame(none, new Dictionary<string, float> { ["11th axis"] = 0.5f, ["12th axis"] = 1f }),
            Frame(none, new Dictionary<string, float> { ["11th axis"] = 0f, ["12th axis"] = -1f }),
            // The grip button and its axis together, as a grip reports them.
            Frame(new[] { KeyCode.Joystick1Button11 }, new Dictionary<string, float> { ["11th axis"] = 1f }),
            Frame(none),
        };
        // An expected entry such as "Left Right" becomes "LeftGripButtonOrHandTrigger
        // RightGripButtonOrHandTrigger", and "" stays "", which matches a frame where nothing
        // fired.
        Assert.Equal(expected.Select(e => string.Join(" ", e.Split(' ', StringSplitOptions.RemoveEmptyEntries)
            .Select(side => side + "GripButtonOrHandTrigger"))), frames);
    }

    [Theory]
    [InlineData("Press", true, false, false)]
    [InlineData("Hold", true, true, false)]
    [InlineData("Release", false, false, true)]
    public void AllComponentFiresOnlyItsEventTypeForEachButtonField(string eventType, bool press, bool hold, bool release)
    {
        ((ControllerEventsAll)Add(typeof(ControllerEventsAll))).eventType = Enum.Parse<ControllerEventsAll.EventType>(eventType);
        // The "00" format pads the number, so JoystickButton6 is expected to fire Button06.
        foreach (var number in new[] { 0, 1, 2, 3, 6, 7, 8, 9, 14, 15, 16, 17, 18, 19 })
            Assert.Equal(new[] { press, hold, release }.Select(f => f ? $"Button{number:00}" : ""),
                PressHoldRelease(Enum.Parse<KeyCode>("JoystickButton" + number)));
        // These buttons have no field, so nothing fires in any of the three frames.
        foreach (var number in new[] { 4, 5, 10, 11, 12, 13 })
            Assert.Equal(new[] { "", "", "" }, PressHoldRelease(Enum.Parse<KeyCode>("JoystickButton" + number)));
    }

    [Theory]
    [InlineData(typeof(ControllerEventsOpenVRDown), "LeftTrackpadTouching", "RightTrackpadTouching")]
    [InlineData(typeof(ControllerEventsOpenVRPressed), "LeftTrackpadTouching", "RightTrackpadTouching")]
    [InlineData(typeof(ControllerEventsOpenVRUp), "LeftTrackpadTouching", "RightTrackpadTouching")]
    [InlineData(typeof(ControllerEventsAll), "Button16", "Button17")]
    public void UnassignedEventFieldIsSkipped(Type type, string unassigned, string wired)
    {
        var component = Add(type);
        // Once the field is nulled, the component must pass over it without throwing and still
        // fire the other button's event.
        type.GetField(unassigned).SetValue(component, null);
        var held = new[] { KeyCode.JoystickButton16, KeyCode.JoystickButton17 };
        // Both keys are pressed in one frame and released in the next, so the wired event fires
        // once whatever the event type; for example, Down gives "RightTrackpadTouching" + " " +
        // "", which Trim reduces to the expected name.
        Assert.Equal(wired, (Frame(held) + " " + Frame(new KeyCode[0])).Trim());
    }
}
