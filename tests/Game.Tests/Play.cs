using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Starts a scene of the example on a fresh engine and plays it with the example's typed commands,
/// each followed by one frame, as the start does with piped commands.
/// </summary>
static class Play
{
    public static StringWriter Log;

    public static void Start(string scene, System.Action before = null)
    {
        Host.Reset();
        Scenes.Register();
        Log = new StringWriter();
        Host.Out = Log;
        before?.Invoke();
        SceneManager.LoadScene(scene);
        Host.Frame();
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Commands.Run(command);
            Host.Frame();
        }
    }

    public static GameObject Find(string name) => Commands.Find(name);

    /// <summary>
    /// The text of the label of that name inside the object (or the object's own label).
    /// </summary>
    public static string Text(string obj, string label = null)
    {
        foreach (UILabel l in Find(obj).GetComponentsInChildren<UILabel>())
        {
            if (label == null || l.name == label)
            {
                return l.text;
            }
        }
        return null;
    }

    public static bool Shown(string name) => Host.FindAny(name).activeInHierarchy;

    public static string Scene => SceneManager.GetActiveScene().name;

    public static int Coin => GameData.instance.Coin;
}
