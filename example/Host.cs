using System;
using System.Linq;
using LogoFlickerFix;
using TMPro;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// What the game's scene and the editor's wiring hand the plugins; the tests use it too.
/// </summary>
public static class Host
{
    public static readonly Color Blue = new Color(0f, 0.5019608f, 1f, 1f);
    public static readonly Color Red = new Color(1f, 0f, 0f, 1f);

    /// <summary>
    /// Builds the menu logo as the game's Menu scene holds it and returns its objects.
    /// </summary>
    public static GameObject[] BuildMenuLogo()
    {
        var flickering = new GameObject("EFlickering");
        var text = flickering.AddComponent<TextMeshPro>();
        text.color = Blue;
        var sign = flickering.AddComponent<FlickeringNeonSign>();
        foreach (var (field, value) in new (string, object)[] {
            ("_minOnDelay", 0.05f), ("_maxOnDelay", 0.4f), ("_minOffDelay", 0.1f), ("_maxOffDelay", 0.2f),
            ("_onFont", new TMP_FontAsset { name = "NeonOn" }), ("_offFont", new TMP_FontAsset { name = "NeonOff" }),
            ("_onColor", Blue), ("_offColor", new Color(0f, 0f, 0f, 0.5019608f)),
            ("_text", text), ("_light", flickering.AddComponent<TubeBloomPrePassLight>()) })
            ReflectionUtil.SetPrivateField(sign, field, value);

        var letters = new[] { new GameObject("B"), new GameObject("AT"), new GameObject("SABER") };
        letters[0].AddComponent<TextMeshPro>().color = Blue;
        letters[1].AddComponent<TextMeshPro>().color = Blue;
        letters[2].AddComponent<TextMeshPro>().color = Red;
        var lights = new[] { new GameObject("BATNeon"), new GameObject("NeonLight (6)") };
        foreach (var light in lights)
            light.AddComponent<TubeBloomPrePassLight>();
        return new[] { flickering }.Concat(letters).Concat(lights).ToArray();
    }

    /// <summary>
    /// Wires every UnityEvent field of the component, as the editor does, to a listener that is
    /// told the field's name.
    /// </summary>
    public static void Wire(MonoBehaviour component, Action<string> fired)
    {
        foreach (var field in component.GetType().GetFields().Where(f => f.FieldType == typeof(UnityEvent)))
        {
            var unityEvent = new UnityEvent();
            unityEvent.AddListener(() => fired(field.Name));
            field.SetValue(component, unityEvent);
        }
    }
}
