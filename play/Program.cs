// The console host: loads the game's scene, runs frames at Application.targetFrameRate on a
// 1280x720 screen, and reads one command a line. `look` is the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    const string Help = @"commands:
  click NAME              click the active button NAME (a name or a path end such as colCraft/btnTool),
                          or a dropdown's option as DROPDOWN/OPTION (ddLanguage/日本語)
  hold NAME SECONDS       hold a long-press button
  tap X Y                 tap the screen at pixel X,Y
  move FORWARD RIGHT SECONDS   walk (or swim) by the axes, each -1..1
  swim UP SECONDS         rise (1) or dive (-1) in the water
  turn YAW PITCH          turn the player by degrees
  fire                    press the attack button: the weapon hits what is at the screen centre (640,360)
  wait SECONDS            let time run
  look                    print the screen
  quit                    end";

    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    public static void Main()
    {
        Console.OutputEncoding = Encoding.UTF8;
        Screen.SetResolution(1280, 720, false);
        MainScene.Load();
        Engine.Frame();
        Console.WriteLine("Type 'help' for the commands.");
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            Console.WriteLine("> " + line.Trim());
            try
            {
                Run(words);
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
            {
                Console.WriteLine("usage: see help");
            }
        }
    }

    static float F(string s) => float.Parse(s, Inv);

    static void Run(string[] w)
    {
        // Names may hold spaces ("btnTab (1)"): a name is every word after the command, but for
        // hold's last word, the seconds.
        string name = string.Join(" ", w.Skip(1).Take(w[0] == "hold" ? w.Length - 2 : w.Length));
        switch (w[0])
        {
            case "help": Console.WriteLine(Help); break;
            case "quit": Application.Quit(); break;
            case "wait": Engine.Run(F(w[1])); break;
            case "look": Console.Write(Look()); break;
            case "click":
                var button = FindButtons(b => Matches(b.transform, name)).LastOrDefault();
                if (button == null && !PickOption(name)) Console.WriteLine("no active button " + name);
                if (button == null) break;
                Input.SetMousePosition(button.transform.position);
                button.onClick.Invoke();
                Engine.Frame();
                break;
            case "tap":
                var point = new Vector3(F(w[1]), F(w[2]), 0);
                Input.SetMousePosition(point);
                var hit = FindButtons(b => Contains((RectTransform)b.transform, point)).LastOrDefault();
                if (hit != null) hit.onClick.Invoke();
                Engine.Frame();
                break;
            case "hold":
                var target = AllUi().LastOrDefault(t => t.gameObject.activeInHierarchy && Matches(t, name) && t.GetComponent<IPointerDownHandler>() != null);
                if (target == null) { Console.WriteLine("no active long-press button " + name); break; }
                var data = new PointerEventData(null);
                foreach (var h in target.GetComponents<IPointerDownHandler>()) h.OnPointerDown(data);
                Engine.Run(F(w[w.Length - 1]));
                foreach (var h in target.GetComponents<IPointerUpHandler>()) h.OnPointerUp(data);
                Engine.Frame();
                break;
            case "move":
                Input.SetAxis("Vertical", F(w[1]));
                Input.SetAxis("Horizontal", F(w[2]));
                Engine.Run(F(w[3]));
                Input.SetAxis("Vertical", 0);
                Input.SetAxis("Horizontal", 0);
                break;
            case "swim":
                string axis = F(w[1]) > 0 ? "Jump" : "Crouch";
                Input.SetButton(axis, true);
                Engine.Run(F(w[2]));
                Input.SetButton(axis, false);
                break;
            case "fire":
                Input.SetButton("Fire1", true);
                Engine.Frame();
                Input.SetButton("Fire1", false);
                break;
            case "turn":
                var player = app.Ins._player;
                var cam = player.Find("FPSCamera");
                var pitch = cam.localEulerAngles.x;
                if (pitch > 180) pitch -= 360;
                cam.GetComponent<vp_FPCamera>().SetRotation(new Vector2(Mathf.Clamp(pitch + F(w[2]), -89, 89), player.eulerAngles.y + F(w[1])));
                Engine.Frame();
                break;
            default: Console.WriteLine("unknown command; type 'help'"); break;
        }
    }

    static IEnumerable<Transform> AllUi()
    {
        var canvas = SceneManager.GetActiveScene().GetRootGameObjects().FirstOrDefault(g => g.name == "Canvas");
        return canvas == null ? Enumerable.Empty<Transform>() : canvas.GetComponentsInChildren<Transform>(true);
    }

    static IEnumerable<Button> FindButtons(Func<Button, bool> match)
    {
        return AllUi().Select(t => t.GetComponent<Button>()).Where(b => b != null && b.gameObject.activeInHierarchy && b.interactable && match(b));
    }

    // A dropdown's option is clicked as DROPDOWN/OPTION, e.g. ddLanguage/日本語.
    static bool PickOption(string name)
    {
        int slash = name.LastIndexOf('/');
        if (slash < 0) return false;
        var dropdown = AllUi().Select(t => t.GetComponent<Dropdown>())
            .LastOrDefault(d => d != null && d.gameObject.activeInHierarchy && Matches(d.transform, name.Substring(0, slash)));
        int index = dropdown == null ? -1 : dropdown.options.FindIndex(o => o.text == name.Substring(slash + 1));
        if (index < 0) return false;
        dropdown.value = index;
        Engine.Frame();
        return true;
    }

    static string Path(Transform t) => t.parent == null ? t.name : Path(t.parent) + "/" + t.name;

    static bool Matches(Transform t, string name) => t.name == name || Path(t).EndsWith("/" + name);

    static bool Contains(RectTransform rt, Vector3 p)
    {
        var c = new Vector3[4];
        rt.GetWorldCorners(c);
        return p.x >= c[0].x && p.x <= c[2].x && p.y >= c[0].y && p.y <= c[2].y;
    }

    static string Look()
    {
        var sb = new StringBuilder();
        sb.AppendLine("== screen (time " + Time.time.ToString("0.0", Inv) + ")");
        foreach (var t in AllUi())
        {
            if (!t.gameObject.activeInHierarchy) continue;
            var depth = Path(t).Count(ch => ch == '/');
            string indent = new string(' ', Math.Max(0, depth - 1) * 2);
            if (depth == 1 && t.GetComponents<Component>().Length > 1 && !t.name.EndsWith("Manager")) sb.AppendLine(indent + "[panel " + t.name + "]");
            if (depth > 1 && Path(t).Contains("/HpBarManager/")) continue;
            var button = t.GetComponent<Button>();
            if (button != null)
            {
                var label = t.GetComponentsInChildren<Text>().Select(x => x.text).FirstOrDefault(x => !string.IsNullOrEmpty(x));
                sb.AppendLine(indent + "(button " + t.name + (label != null ? ": " + label : "") + ")");
                continue;
            }
            var text = t.GetComponent<Text>();
            if (text != null && !string.IsNullOrEmpty(text.text) && t.parent.GetComponent<Button>() == null)
                sb.AppendLine(indent + "\"" + text.text.Replace("\n", " | ") + "\"");
            var slider = t.GetComponent<Slider>();
            if (slider != null) sb.AppendLine(indent + t.parent.name + ": " + slider.value.ToString("0.0", Inv) + "/" + slider.maxValue.ToString("0", Inv));
            var dropdown = t.GetComponent<Dropdown>();
            if (dropdown != null)
                sb.AppendLine(indent + "(dropdown " + t.name + ": " + string.Join(", ", dropdown.options.Select((o, i) => (i == dropdown.value ? "*" : "") + o.text)) + ")");
            var press = t.GetComponent<MyPressButton>();
            if (press != null) sb.AppendLine(indent + "(long-press " + t.name + ")");
        }

        var cam = Camera.main;
        if (cam != null)
        {
            var p = app.Ins._player;
            sb.AppendLine("== world: player at " + Fmt(p.position) + " facing " + p.eulerAngles.y.ToString("0", Inv) + " deg" + (app.Ins.IsPlayerInWater() ? ", in the water" : "")
                + ", weapon " + app.Ins.GetActiveWeapon() + ", bullets " + p.GetComponent<vp_PlayerInventory>().InternalUnitBanks[0].Count);
            var seen = new List<(float dist, string line)>();
            foreach (var root in SceneManager.GetActiveScene().GetRootGameObjects())
            {
                if (root.name == "Canvas" || !root.activeInHierarchy) continue;
                foreach (var r in root.GetComponentsInChildren<Renderer>()) Seen(seen, cam, r.transform, r.name);
            }
            // HP bars and popup texts stand at world positions.
            var bars = AllUi().FirstOrDefault(t => t.name == "HpBarManager");
            if (bars != null)
                foreach (Transform bar in bars)
                    if (bar.gameObject.activeSelf)
                        Seen(seen, cam, bar, "hp bar " + ((RectTransform)bar.GetChild(0).GetChild(0)).sizeDelta.x.ToString("0", Inv) + "% wide");
            foreach (var popup in UnityEngine.Object.FindObjectsOfType<MoveUpAndFadeOut>())
                Seen(seen, cam, popup.transform, "popup \"" + popup.GetComponent<Text>().text + "\"");
            foreach (var s in seen.OrderBy(x => x.dist).Take(25)) sb.AppendLine("  " + s.line);
        }
        return sb.ToString();
    }

    static void Seen(List<(float, string)> seen, Camera cam, Transform t, string what)
    {
        var s = cam.WorldToScreenPoint(t.position);
        if (s.z <= 0 || s.z > 80 || s.x < 0 || s.x > Screen.width || s.y < 0 || s.y > Screen.height) return;
        seen.Add((s.z, what + " at pixel (" + s.x.ToString("0", Inv) + ", " + s.y.ToString("0", Inv) + "), " + s.z.ToString("0.0", Inv) + " away"));
    }

    static string Fmt(Vector3 v) => "(" + v.x.ToString("0.0", Inv) + ", " + v.y.ToString("0.0", Inv) + ", " + v.z.ToString("0.0", Inv) + ")";
}
