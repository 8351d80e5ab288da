using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the scene as the console host does: loads it with a fresh save folder, clicks buttons by
/// name and runs frames.
/// </summary>
static class Play
{
    public static void Start(bool withSave = false)
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        UnityEngine.Random.InitState(1);
        MainScene.Load();
        Engine.Frame();
    }

    public static GameObject Find(string path)
    {
        var all = SceneManager.GetActiveScene().GetRootGameObjects().SelectMany(r => r.GetComponentsInChildren<Transform>(true));
        return all.Last(t => t.name == path || PathOf(t).EndsWith("/" + path)).gameObject;
    }

    static string PathOf(Transform t) => t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;

    public static void Click(string name)
    {
        var all = SceneManager.GetActiveScene().GetRootGameObjects().SelectMany(r => r.GetComponentsInChildren<Button>());
        var button = all.Last(b => b.name == name || PathOf(b.transform).EndsWith("/" + name));
        button.onClick.Invoke();
        Engine.Frame();
    }

    public static bool Active(string name) => Find(name).activeInHierarchy;

    public static void Wait(float seconds) => Engine.Run(seconds);

    /// <summary>Title menu, btnStart, the opening pages, and the frames of the loading panel.</summary>
    public static void NewGame()
    {
        Start();
        Click("btnStart");
        Wait(0.2f);
        while (Active("uiPanelOp")) { Click("uiPanelOp/btnNext"); Wait(0.2f); }
        Wait(0.2f);
    }
}
