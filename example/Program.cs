// The host's part, played by a console program: the plugin loader starts the plugins, the game's
// Menu scene holds the logo, the engine runs the frames and the controller reports what is held.
// Usage: Example [scene] [frame ...]; a frame is a comma-separated list of KeyCode names held and
// "axis name=value" items.
using System;
using System.Globalization;
using System.Linq;
using BSControllerEvents;
using IllusionPlugin;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

var plugins = new IPlugin[] { new BSControllerEvents.Plugin(), new LogoFlickerFix.Plugin() };
foreach (var plugin in plugins)
    Console.WriteLine($"Loaded {plugin.Name} {plugin.Version}");

Host.BuildMenuLogo();
var letters = new[] { "EFlickering", "B", "AT", "SABER" };

// One object holds one of each old component and one ControllerEventsAll per event type.
var controller = new GameObject("Controller");
Wire(controller.AddComponent<ControllerEventsOpenVRDown>(), "ControllerEventsOpenVRDown");
Wire(controller.AddComponent<ControllerEventsOpenVRUp>(), "ControllerEventsOpenVRUp");
Wire(controller.AddComponent<ControllerEventsOpenVRPressed>(), "ControllerEventsOpenVRPressed");
foreach (var eventType in Enum.GetValues<ControllerEventsAll.EventType>())
{
    var all = controller.AddComponent<ControllerEventsAll>();
    all.eventType = eventType;
    Wire(all, $"ControllerEventsAll({eventType})");
}

foreach (var plugin in plugins)
    plugin.OnApplicationStart();
var scene = args.Length > 0 ? args[0] : "Menu";
SceneManager.LoadScene(scene);
Console.WriteLine($"Loaded scene {scene}");

for (int frame = 1; frame < args.Length; frame++)
{
    var items = args[frame].Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
    var axes = items.Where(i => i.Contains('=')).Select(i => i.Split('='))
        .ToDictionary(p => p[0].Trim(), p => float.Parse(p[1], CultureInfo.InvariantCulture));
    Input.SetFrame(items.Where(i => !i.Contains('=')).Select(Enum.Parse<KeyCode>), axes);
    Console.WriteLine($"Frame {frame}:");
    foreach (var plugin in plugins)
        plugin.OnUpdate();
    EngineLoop.RunFrame();
    Console.WriteLine("  logo: " + string.Join(", ", letters.Select(l => $"{l} {GameObject.Find(l).GetComponent<TextMeshPro>().color}")));
}

foreach (var plugin in plugins)
    plugin.OnApplicationQuit();

static void Wire(MonoBehaviour component, string label)
{
    Host.Wire(component, field => Console.WriteLine($"  {label}.{field}"));
}
