// Stand-in for the game's plugin loader interface: the loader creates each IPlugin and calls these members.
namespace IllusionPlugin
{
    public interface IPlugin
    {
        string Name { get; }
        string Version { get; }
        void OnApplicationStart();
        void OnApplicationQuit();
        void OnLevelWasLoaded(int level);
        void OnLevelWasInitialized(int level);
        void OnUpdate();
        void OnFixedUpdate();
    }
}
