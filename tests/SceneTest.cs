using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-in's state is global, as Unity's is: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene, empty PlayerPrefs and time scale 1, builds the objects a
/// script finds and fills its fields as the scene would, plays frames and calls the handlers.
/// </summary>
public abstract class SceneTest
{
    /// <summary>The main game's build order.</summary>
    protected static readonly string[] Game = { "Menu", "Environment", "Store", "Map", "Level" };

    protected SceneTest()
    {
        PlayerPrefs.DeleteAll();
        Host.Start(Game);
    }

    protected static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        if (parent != null) go.transform.parent = parent.transform;
        return go;
    }

    protected static T Add<T>(string name, GameObject parent = null) where T : Component, new()
    {
        return Obj(name, parent).AddComponent<T>();
    }

    /// <summary>Plays frames of the given length for about the given seconds.</summary>
    protected static void Play(float seconds, float frame = 0.05f)
    {
        for (int i = 0; i < System.Math.Round(seconds / frame); i++) Host.Frame(frame);
    }

    protected static int Scene { get { return SceneManager.GetActiveScene().buildIndex; } }
}
