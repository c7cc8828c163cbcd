// Stand-in for the Unity engine, not the engine: scene loads and text.
namespace UnityEngine.SceneManagement
{
    public record struct Scene(int buildIndex);

    /// <summary>A load takes effect at the start of the next frame.</summary>
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.next = sceneBuildIndex;
        public static Scene GetActiveScene() => new(Engine.scene);
    }
}

namespace UnityEngine.UI
{
    public class Text : Component { public string text; }
}
