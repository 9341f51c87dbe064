using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game on the engine stand-in as the example does, one test at a time.</summary>
public abstract class Game : IDisposable
{
    protected readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "wtk-tests-" + Guid.NewGuid().ToString("N"));
    protected readonly string SceneFolder = Path.Combine(Path.GetTempPath(), "wtk-scenes-" + Guid.NewGuid().ToString("N"));

    protected Game()
    {
        Host.Reset();
        Host.SaveFolder = SaveFolder;
        Directory.CreateDirectory(SceneFolder);
        foreach (var f in Directory.GetFiles(Path.Combine(Host.ProjectFolder, "example", "Scenes"))) File.Copy(f, Path.Combine(SceneFolder, Path.GetFileName(f)));
        Host.ScenesFolder = SceneFolder;
        HelperInfo.Levels = 0;
    }

    public void Dispose()
    {
        Host.Reset();
        Directory.Delete(SaveFolder, true);
        Directory.Delete(SceneFolder, true);
    }

    /// <summary>Writes a scene of the test's own.</summary>
    protected void Scene(string name, string text) => File.WriteAllText(Path.Combine(SceneFolder, name + ".scene"), text);

    protected static void Click(string path)
    {
        GameObject.Find(path).GetComponent<Button>().onClick.Invoke();
        Host.Frame();
    }

    protected static void Key(KeyCode key)
    {
        Host.HoldKey(key);
        Host.Frame();
        Host.ReleaseKey(key);
        Host.Run(0.3f);
    }

    protected static string DialogText() => GameObject.Find("DialogMessage")?.transform.Find("Text").GetComponent<Text>().text;
    protected static string KeyCount() => GameObject.Find("KeyCount").GetComponent<Text>().text;

    protected static GameObject[] Named(string part) =>
        (Resources.FindObjectsOfTypeAll(typeof(Collider2D)) as Collider2D[]).Where(c => c.name.Contains(part)).Select(c => c.gameObject).ToArray();

    protected static Vector3Int Cell(GameObject go) => new Vector3Int(Mathf.RoundToInt(go.transform.position.x), Mathf.RoundToInt(go.transform.position.y), 0);
}
