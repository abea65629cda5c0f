using System;
using System.IO;
using System.Linq;
using System.Text;
using CountryLookup;
using HedgehogTeam.EasyTouch;
using Spine.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

/// <summary>
/// Plays Unity's part: registers the scenes, loads Preloader, runs frames and reads the device's
/// and player's commands from standard input, one a line.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        var table = Environment.GetEnvironmentVariable("COUNTRY_TABLE") ?? Path.Combine(AppContext.BaseDirectory, "CountryLookup", "countries.json");
        if (args.Length > 0 && args[0] == "country-lookup")
        {
            var port = new CountryLookupServer(CountryLookupServer.ReadTable(args.Length > 2 ? args[2] : table), int.Parse(args[1])).Start();
            Console.WriteLine("country lookup on 127.0.0.1:" + port);
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
        }
        var lookup = Environment.GetEnvironmentVariable("COUNTRY_LOOKUP");
        if (string.IsNullOrEmpty(lookup))
        {
            lookup = "127.0.0.1:" + new CountryLookupServer(CountryLookupServer.ReadTable(table)).Start();
        }
        Environment.SetEnvironmentVariable("http_proxy", "http://" + lookup);
        if (int.TryParse(Environment.GetEnvironmentVariable("UNITY_RANDOM_SEED"), out var seed))
        {
            UnityEngine.Random.InitState(seed);
        }
        Scenes.Register();
        SceneManager.LoadScene("Preloader");
        string line;
        while ((line = Console.ReadLine()) != null && Run(line.Trim()))
        {
        }
        Host.Quit();
    }

    private static bool Run(string line)
    {
        if (line.Length == 0)
        {
            return true;
        }
        Host.Print("> " + line);
        var parts = line.Split(' ', 2);
        var arg = parts.Length > 1 ? parts[1].Trim() : "";
        switch (parts[0])
        {
            case "wait" when double.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var seconds):
                Host.Wait(seconds);
                break;
            case "tap":
                EasyTouch.FireTouchStart();
                break;
            case "click":
                Click(arg);
                break;
            case "toggle":
                var toggle = Find(arg)?.GetComponent<Toggle>();
                if (toggle == null)
                {
                    Host.Print("[host] no toggle at " + arg);
                    break;
                }
                toggle.isOn = !toggle.isOn;
                break;
            case "key" when Enum.TryParse<KeyCode>(arg, true, out var key):
                Host.PressKey(key);
                Host.Frame();
                break;
            case "pause":
                Host.Pause(true);
                break;
            case "resume":
                Host.Pause(false);
                break;
            case "quit":
                return false;
            case "screen":
                Screen();
                break;
            default:
                Host.Print("[host] unknown command: " + line);
                break;
        }
        return true;
    }

    private static void Click(string path)
    {
        var go = Find(path);
        var button = go?.GetComponent<Button>();
        if (button != null)
        {
            button.onClick.Invoke();
            return;
        }
        var handlers = go?.GetComponents<IPointerClickHandler>() ?? new IPointerClickHandler[0];
        if (handlers.Length == 0)
        {
            Host.Print("[host] nothing to click at " + path);
        }
        foreach (var handler in handlers)
        {
            handler.OnPointerClick(new PointerEventData());
        }
    }

    /// <summary>
    /// An active object by its path from a root; a part "#N" is the N-th child.
    /// </summary>
    public static GameObject Find(string path)
    {
        var parts = path.Split('/');
        var current = Host.LiveObjects().FirstOrDefault(o => o.transform.parent == null && o.name == parts[0] && o.activeInHierarchy)?.transform;
        foreach (var part in parts.Skip(1))
        {
            if (current == null)
            {
                break;
            }
            current = part.StartsWith("#") && int.TryParse(part.Substring(1), out var index)
                ? (index < current.childCount ? current.GetChild(index) : null)
                : current.Find(part);
        }
        return current != null && current.gameObject.activeInHierarchy ? current.gameObject : null;
    }

    private static void Screen()
    {
        foreach (var root in Host.LiveObjects().Where(o => o.transform.parent == null && o.activeInHierarchy))
        {
            var panels = root.name == "GUICanvas" ? root.transform.Cast<Transform>().Select(t => t.gameObject) : new[] { root };
            foreach (var panel in panels.Where(p => p.activeInHierarchy && p.GetComponentsInChildren<Selectable>().Length + p.GetComponentsInChildren<Graphic>().Length + p.GetComponentsInChildren<SkeletonAnimation>().Length > 0))
            {
                var text = new StringBuilder("[screen] " + PathOf(panel.transform, null));
                foreach (var t in panel.GetComponentsInChildren<Transform>())
                {
                    var at = PathOf(t, panel.transform);
                    var label = t.GetComponent<TextMeshProUGUI>()?.text ?? t.GetComponent<TextPic>()?.text;
                    if (label != null)
                    {
                        text.Append("\n  text ").Append(at).Append(": ").Append(label);
                    }
                    if (t.GetComponent<Button>() != null)
                    {
                        text.Append("\n  button ").Append(at);
                    }
                    var toggle = t.GetComponent<Toggle>();
                    if (toggle != null)
                    {
                        text.Append("\n  toggle ").Append(at).Append(toggle.isOn ? ": on" : ": off");
                    }
                    var image = t.GetComponent<Image>();
                    if (image != null && (image.sprite != null || image.color != Color.white))
                    {
                        text.Append("\n  image ").Append(at).Append(": ").Append(image.sprite != null ? image.sprite.name : image.color.ToString());
                    }
                    var skeleton = t.GetComponent<SkeletonAnimation>()?.skeletonDataAsset ?? t.GetComponent<SkeletonGraphic>()?.skeletonDataAsset;
                    if (skeleton != null)
                    {
                        text.Append("\n  skeleton ").Append(at).Append(": ").Append(skeleton.name);
                        if (t.GetComponent<SkeletonAnimation>() != null)
                        {
                            text.Append(FormattableString.Invariant($", x {t.position.x:0.00}, facing {t.localScale.x:0}"));
                        }
                    }
                }
                Host.Print(text.ToString());
            }
        }
        var sprites = Host.LiveObjects().Where(o => o.activeInHierarchy).Select(o => o.GetComponent<SpriteRenderer>()).Where(r => r != null).ToList();
        if (sprites.Count > 0)
        {
            Host.Print("[screen] world" + string.Concat(sprites.Select(r => FormattableString.Invariant(
                $"\n  sprite {PathOf(r.transform, null)}: x {r.transform.position.x:0.0}, color {r.color.r:0.00} {r.color.g:0.00} {r.color.b:0.00}")))
                + FormattableString.Invariant($"\n  camera: x {Camera.main.transform.position.x:0.00}, y {Camera.main.transform.position.y:0.00}, rotation {Camera.main.transform.rotation.eulerAngles}"));
        }
    }

    private static string PathOf(Transform t, Transform top)
    {
        var path = t.gameObject.name;
        for (var p = t.parent; p != null && p != top; p = p.parent)
        {
            path = p.gameObject.name + "/" + path;
        }
        return path;
    }
}
