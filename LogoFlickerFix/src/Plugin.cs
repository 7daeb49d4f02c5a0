/*
 * Replaces the flickering neon sign on the menu logo. When the active scene becomes "Menu", it
 * reads the timing and fonts of the FlickeringNeonSign on "EFlickering" by reflection and destroys
 * that component. It then adds new signs to "B", "AT" and "SABER", each taking the copied values
 * plus its own on-color, text and light. OnApplicationStart subscribes the scene handler and
 * OnApplicationQuit removes it.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using IllusionPlugin;
using TMPro;

namespace LogoFlickerFix
{
    public class Plugin : IPlugin
    {
        /// <summary>
        /// Timing and font fields stay zero or null until the menu handler copies them from the
        /// original sign; SetupVal passes on whatever they hold at the time.
        /// </summary>
        private float _minOnDelay = 0f;
        private float _maxOnDelay = 0f;
        private float _minOffDelay = 0f;
        private float _maxOffDelay = 0f;
        private TMP_FontAsset _onFont;
        private TMP_FontAsset _offFont;
        /// <summary>
        /// Off color shared by all three new signs; only the on-color differs per sign.
        /// </summary>
        private Color _offColor = new Color(0f, 0f, 0f, 0.5019608f);
        private Color _onColorBlue = new Color(0f, 0.5019608f, 1f, 1f);
        private Color _onColorRed = new Color(1f, 0f, 0f, 1f);
        private bool _init = false;
        public string Name
        {
            get { return "Logo Flicker Fix"; }
        }

        public string Version
        {
            get { return "1.0"; }
        }

        public void OnApplicationStart()
        {
            // The guard keeps a second start call from subscribing the handler twice, which would
            // build the signs twice per scene change.
            if (this._init) return;
            this._init = true;
            SceneManager.activeSceneChanged += SceneManagerOnActiveSceneChanged;
        }

        public void OnApplicationQuit()
        {
            SceneManager.activeSceneChanged -= SceneManagerOnActiveSceneChanged;
        }

        private void SceneManagerOnActiveSceneChanged(Scene arg0, Scene scene)
        {
            // Checks the current active scene instead of the event arguments; every other scene is
            // ignored.
            if (SceneManager.GetActiveScene().name == "Menu")
            {
                // If a named object is absent, Find returns null and the following GetComponent or
                // AddComponent throws.
                var orig = GameObject.Find("EFlickering");
                var origComp = orig.GetComponent<FlickeringNeonSign>();
                _minOnDelay = ReflectionUtil.GetPrivateField<float>(origComp, "_minOnDelay");
                _maxOnDelay = ReflectionUtil.GetPrivateField<float>(origComp, "_maxOnDelay");
                _minOffDelay = ReflectionUtil.GetPrivateField<float>(origComp, "_minOffDelay");
                _maxOffDelay = ReflectionUtil.GetPrivateField<float>(origComp, "_maxOffDelay");
                _onFont = ReflectionUtil.GetPrivateField<TMP_FontAsset>(origComp, "_onFont");
                _offFont = ReflectionUtil.GetPrivateField<TMP_FontAsset>(origComp, "_offFont");
                // All needed values are already held in this plugin's fields, so destroying the
                // original after the reads loses nothing.
                UnityEngine.Object.Destroy(origComp);
                
                var beat = GameObject.Find("B");
                var beatComp = beat.AddComponent<FlickeringNeonSign>();
                SetupVal(beatComp, this._onColorBlue);
                // "B" and "AT" both use the "BATNeon" tube light.
                SetTextLight(beatComp, beat.GetComponent<TextMeshPro>(), GameObject.Find("BATNeon").GetComponent<TubeBloomPrePassLight>());

                var attack = GameObject.Find("AT");
                var attackComp = attack.AddComponent<FlickeringNeonSign>();
                SetupVal(attackComp, this._onColorBlue);
                SetTextLight(attackComp, attack.GetComponent<TextMeshPro>(), GameObject.Find("BATNeon").GetComponent<TubeBloomPrePassLight>());

                // Saber
                var saber = GameObject.Find("SABER");
                var saberComp = saber.AddComponent<FlickeringNeonSign>();
                SetupVal(saberComp, this._onColorRed);
                SetTextLight(saberComp, saber.GetComponent<TextMeshPro>(), GameObject.Find("NeonLight (6)").GetComponent<TubeBloomPrePassLight>());
            }
        }
        /// <summary>
        /// Points a new sign at the TextMeshPro it recolors and the tube light it drives, written
        /// by reflection into private fields.
        /// </summary>
        private void SetTextLight(FlickeringNeonSign comp, TextMeshPro text, TubeBloomPrePassLight light)
        {
            ReflectionUtil.SetPrivateField(comp, "_text", text);
            ReflectionUtil.SetPrivateField(comp, "_light", light);
        }
        /// <summary>
        /// Must run after the handler has read the original sign; "_onColor" takes the per-sign
        /// color, while every other field is copied unchanged.
        /// </summary>
        private void SetupVal(FlickeringNeonSign comp, Color colorOn)
        {
            ReflectionUtil.SetPrivateField(comp, "_minOnDelay", _minOnDelay);
            ReflectionUtil.SetPrivateField(comp, "_maxOnDelay", _maxOnDelay);
            ReflectionUtil.SetPrivateField(comp, "_minOffDelay", _minOffDelay);
            ReflectionUtil.SetPrivateField(comp, "_maxOffDelay", _maxOffDelay);
            ReflectionUtil.SetPrivateField(comp, "_onFont", _onFont);
            ReflectionUtil.SetPrivateField(comp, "_offFont", _offFont);
            ReflectionUtil.SetPrivateField(comp, "_onColor", colorOn);
            ReflectionUtil.SetPrivateField(comp, "_offColor", _offColor);
        }
        public void OnUpdate()
        {
        }

        public static void LoadNewSaber(string path)
        {
        }

        public void OnFixedUpdate()
        {
        }

        public void OnLevelWasInitialized(int level)
        {
        }

        public void OnLevelWasLoaded(int level)
        {
        }
    }
}
