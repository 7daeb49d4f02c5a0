/*
 * Acts as the entry point the plugin loader calls, reporting a name and version and subscribing
 * two scene callbacks at start that are removed again at quit. Both callbacks and the remaining
 * lifecycle hooks have empty bodies, and nothing here creates the event components.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using IllusionPlugin;

namespace BSControllerEvents
{
    public class Plugin : IPlugin
    {
        public string Name
        {
            get { return "Beat Saber Controller Events"; }
        }

        public string Version
        {
            get { return "0.0.5"; }
        }

        public void OnApplicationStart()
        {
            UnityEngine.SceneManagement.SceneManager.activeSceneChanged += SceneManagerOnActiveSceneChanged;
            UnityEngine.SceneManagement.SceneManager.sceneLoaded += SceneManager_sceneLoaded;
            
        }

        private void SceneManagerOnActiveSceneChanged(Scene arg0, Scene arg1)
        {
        }

        void SceneManager_sceneLoaded(Scene arg0, LoadSceneMode arg1)
        {
        }

        public void OnApplicationQuit()
        {
            // Removes the same handlers added at start, so the scene manager keeps no references
            // to this plugin after quit.
            UnityEngine.SceneManagement.SceneManager.activeSceneChanged -= SceneManagerOnActiveSceneChanged;
            UnityEngine.SceneManagement.SceneManager.sceneLoaded -= SceneManager_sceneLoaded;
        }

        public void OnLevelWasLoaded(int level) { }

        public void OnLevelWasInitialized(int level) { }

        public void OnUpdate() {}

        public void OnFixedUpdate() {}
    }
}
