/*
 * These tests check LogoFlickerFix.Plugin against the logo objects that Host.BuildMenuLogo makes
 * and tracks for each test. Each test starts the plugin and loads a scene through the stub
 * SceneManager, which raises its events before LoadScene returns. It then reads the signs' private
 * fields through ReflectionUtil.
 */
using LogoFlickerFix;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LogoFlickerFixTests : EngineTest
{
    private readonly Plugin _plugin = new Plugin();

    public LogoFlickerFixTests()
    {
        Track(Host.BuildMenuLogo());
    }

    public override void Dispose()
    {
        // Quit comes before base.Dispose, so a later test's LoadScene does not reach this test's
        // plugin through the static scene events.
        _plugin.OnApplicationQuit();
        base.Dispose();
    }

    private static T Get<T>(object sign, string field)
    {
        return ReflectionUtil.GetPrivateField<T>(sign, field);
    }

    [Fact]
    public void MenuMovesTheFlickerFromEOntoBAtAndSaber()
    {
        var original = GameObject.Find("EFlickering").GetComponent<FlickeringNeonSign>();
        _plugin.OnApplicationStart();
        SceneManager.LoadScene("Menu");
        // Any Destroy that was queued is carried out only at the end of RunFrame, so without this
        // frame the original sign would still be found.
        EngineLoop.RunFrame();

        Assert.Null(GameObject.Find("EFlickering").GetComponent<FlickeringNeonSign>());
        foreach (var (name, light, onColor) in new[] { ("B", "BATNeon", Host.Blue), ("AT", "BATNeon", Host.Blue), ("SABER", "NeonLight (6)", Host.Red) })
        {
            var sign = GameObject.Find(name).GetComponent<FlickeringNeonSign>();
            foreach (var field in new[] { "_minOnDelay", "_maxOnDelay", "_minOffDelay", "_maxOffDelay" })
                Assert.Equal(Get<float>(original, field), Get<float>(sign, field));
            // The test uses Same rather than Equal because the fonts must be the original sign's
            // own instances.
            Assert.Same(Get<TMP_FontAsset>(original, "_onFont"), Get<TMP_FontAsset>(sign, "_onFont"));
            Assert.Same(Get<TMP_FontAsset>(original, "_offFont"), Get<TMP_FontAsset>(sign, "_offFont"));
            Assert.Same(GameObject.Find(name).GetComponent<TextMeshPro>(), Get<TextMeshPro>(sign, "_text"));
            Assert.Same(GameObject.Find(light).GetComponent<TubeBloomPrePassLight>(), Get<TubeBloomPrePassLight>(sign, "_light"));
            // The expected on colours are the ones BuildMenuLogo gives each letter's text, so
            // SABER's sign is expected to be red even though the original sign's _onColor is blue.
            Assert.Equal(onColor, Get<Color>(sign, "_onColor"));
            Assert.Equal(new Color(0f, 0f, 0f, 0.5019608f), Get<Color>(sign, "_offColor"));
        }
    }

    [Fact]
    public void AnotherSceneChangesNothing()
    {
        _plugin.OnApplicationStart();
        SceneManager.LoadScene("Title");

        Assert.NotNull(GameObject.Find("EFlickering").GetComponent<FlickeringNeonSign>());
        Assert.Null(GameObject.Find("B").GetComponent<FlickeringNeonSign>());
    }

    [Fact]
    public void SecondStartDoesNotSubscribeTwiceAndQuitUnsubscribes()
    {
        _plugin.OnApplicationStart();
        _plugin.OnApplicationStart();
        _plugin.OnApplicationQuit();
        // If the second start had added a second handler, one quit would leave a handler behind,
        // and B would get a sign.
        SceneManager.LoadScene("Menu");

        Assert.Null(GameObject.Find("B").GetComponent<FlickeringNeonSign>());
    }
}
