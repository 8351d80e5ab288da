using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the scene as the console host does: loads it, clicks buttons by name, taps the screen
/// and runs frames.
/// </summary>
static class Play
{
    /// <summary>Loads the scene; a new save folder unless the last one is kept.</summary>
    public static void Start(bool keepSave = false)
    {
        if (!keepSave)
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        UnityEngine.Random.InitState(1);
        MainScene.Load();
        Engine.Frame();
    }

    static string PathOf(Transform t) => t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;

    public static GameObject Find(string path)
    {
        var all = SceneManager.GetActiveScene().GetRootGameObjects().SelectMany(r => r.GetComponentsInChildren<Transform>(true));
        return all.Last(t => t.name == path || PathOf(t).EndsWith("/" + path)).gameObject;
    }

    public static void Click(string name)
    {
        var all = SceneManager.GetActiveScene().GetRootGameObjects().SelectMany(r => r.GetComponentsInChildren<Button>());
        all.Last(b => b.gameObject.activeInHierarchy && (b.name == name || PathOf(b.transform).EndsWith("/" + name))).onClick.Invoke();
        Engine.Frame();
    }

    public static bool Active(string name) => Find(name).activeInHierarchy;

    public static void Wait(float seconds) => Engine.Run(seconds);

    /// <summary>Taps the screen where a world point shows, through the touch area.</summary>
    public static void Tap(Vector3 world)
    {
        Input.SetMousePosition(Camera.main.WorldToScreenPoint(world));
        Find("touchArea").GetComponent<Button>().onClick.Invoke();
        Engine.Frame();
    }

    /// <summary>Title menu, btnStart, the opening pages, and the frames of the loading panel.</summary>
    public static void NewGame()
    {
        Start();
        Click("btnStart");
        PassOpening();
    }

    /// <summary>The opening pages, and the frames of the loading panel.</summary>
    public static void PassOpening()
    {
        Wait(0.2f);
        while (Active("uiPanelOp")) { Click("uiPanelOp/btnNext"); Wait(0.2f); }
        Wait(0.2f);
    }

    /// <summary>Opens a toolbar column and clicks one of its rows.</summary>
    public static void Tool(string column, string row)
    {
        Click(column + "/btnTool");
        Click(row);
    }

    /// <summary>Builds an item two units ahead of the player; the placed object, or null.</summary>
    public static GameObject Craft(string row)
    {
        var root = WorldManager.Ins.transform.Find("rootCraftObject");
        int before = root.childCount;
        Tool("colCraft", row);
        Wait(0.1f);
        Click("btnDoCraft");
        return root.childCount > before ? root.GetChild(root.childCount - 1).gameObject : null;
    }

    /// <summary>Presses the attack button for one frame.</summary>
    public static void Fire()
    {
        Input.SetButton("Fire1", true);
        Engine.Frame();
        Input.SetButton("Fire1", false);
    }

    public static void Look(float pitch) => app.Ins._player.Find("FPSCamera").GetComponent<vp_FPCamera>().SetRotation(new Vector2(pitch, app.Ins._player.eulerAngles.y));

    public static int Item(uiInventry.ITEM_TYPE type) => uiInventry.Ins.GetItem(type);

    public static Slider Bar(uiStatas.BAR_TYPE type) => uiStatas.Ins.GetBar(type);

    public static string ErrorText() => uiPanelGame.Ins._refErrorText.text;
}
