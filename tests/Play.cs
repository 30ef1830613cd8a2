// Test helpers: each test starts from a reset engine and empty saved data, builds the example's scenes
// and drives them with the example's own commands.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play
{
    protected Play()
    {
        Host.Reset();
        Host.log = null;
        Example.Scenes.Register();
    }

    /// <summary>Loads a scene at once and runs its first frame.</summary>
    protected static void Load(string scene)
    {
        Host.LoadScene(scene);
        Host.RunFrame();
    }

    /// <summary>Runs example commands, one a line; fails on a command the example could not do.</summary>
    protected static string Do(params string[] commands)
    {
        string shown = "";
        foreach (string command in commands)
        {
            string output = Example.Commands.Execute(command);
            Assert.False(output.StartsWith("No active") || output.StartsWith("Unknown") || output.StartsWith("Cannot"), output);
            shown += output;
        }
        return shown;
    }

    protected static string Scene { get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; } }

    protected static GameObject Find(string name) { return Example.Commands.Find(name); }

    protected static string Text(string name) { return Find(name).GetComponent<Text>().text; }

    protected static T One<T>() where T : Component
    {
        return Host.Objects().Select(go => go.GetComponent<T>()).FirstOrDefault(c => c != null && c.gameObject.activeInHierarchy);
    }
}
