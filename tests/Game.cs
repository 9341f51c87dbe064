using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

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

/// <summary>A level of the test's own, reached through the game's loading screen after Home.</summary>
public abstract class Level : Game
{
    protected const string Box = "SpriteRenderer BoxCollider2D BoxCollider2D.size=0.9,0.9";

    /// <summary>Walls round x -4..4, y -3..3; the player (jj) and the given lines; rules from the words.</summary>
    protected void Play(int level, string lines, string player = "@-3,-2", string script = "")
    {
        Scene("Level" + level, "Grid: Grid\nGrid/Wall: Tilemap TilemapCollider2D\nrows Grid/Wall @-4,3\n#########\n#.......#\n#.......#\n#.......#\n#.......#\n#.......#\n#########\n" +
            "MoveAnything: MoveAnything\n" +
            $"S_jj_Player: {player} SpriteRenderer BoxCollider2D BoxCollider2D.size=0.3,0.3 Animator PlayerController BindingEvents BindingEvents.isAutoBindingEvents=true DeformationEvents tag=Player\n" +
            script + "\n" + lines);
        if (Host.ActiveScene != "Home") Host.LoadScene("Home");
        var data = new Data();
        data.LevelsXmlInit();
        data.DoorXmlInit();
        new SelectLevels { Levels = level }.LoadingLevelsScenes();
        Host.Run(2.5f);
        Assert.Equal("Level" + level, Host.ActiveScene);
    }

    /// <summary>Starts at Home and saves a door of the map that guards the level.</summary>
    protected static Data DoorBefore(int level)
    {
        Host.LoadScene("Home");
        var data = new Data();
        data.DoorXmlInit();
        var door = new GameObject("S_door_5");
        new GameObject("Level" + level).transform.parent = door.transform;
        data.GetDoor(door);
        return data;
    }

    /// <summary>"Z_a Z_is Z_b" words in a row from x,y.</summary>
    protected static string Rule(string a, string b, int x, int y, string suffix = "") =>
        $"Z_{a}: @{x},{y} {Box}\nZ_is{suffix}: @{x + 1},{y} {Box}\nZ_{b}: @{x + 2},{y} {Box}\n";

    protected static bool Success(GameObject word) => word.GetComponent<SpriteRenderer>().sharedMaterial.name.StartsWith("Success");
    protected static GameObject One(string name) => Named(name).Single();
}
