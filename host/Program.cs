// The start: plays the Unity player's part. Builds the scenes in code, steps frames of 0.02 s and
// takes a command a line on standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Host
{
    /// <summary>
    /// Each frame moves the engine clock on by this many seconds, so "wait 1" steps 50 frames.
    /// </summary>
    const float FrameTime = 0.02f;

    // The UI buttons with what their events call on pointer down and up.
    static readonly List<(GameObject button, Action down, Action up)> buttons = new List<(GameObject, Action, Action)>();

    public static void Main(string[] args)
    {
        Start(args.Contains("android"));
        // Reading stops at end of input or once a script has called Application.Quit.
        for (string line; !Application.quit && (line = Console.ReadLine()) != null;) Run(line);
    }

    public static void Start(bool android)
    {
        Application.platform = android ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
        Application.quit = false;
        Load(0);
    }

    public static void Run(string line)
    {
        // A blank line gives no words, so the switch sees null and reports "no such command".
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        // When names repeat, the object created last wins.
        GameObject Named(string name) => Engine.Objects.LastOrDefault(o => o.name == name) ?? throw new ArgumentException("no object " + name);
        try
        {
            switch (words.FirstOrDefault())
            {
                case "wait":
                    // Seconds are rounded to whole frames: "wait 2.1" gives 105 frames, and a wait
                    // below 0.01 s gives none.
                    for (int i = (int)Math.Round(Number(1) / FrameTime); i > 0; i--) Frame();
                    return;
                case "show":
                    Show(Named(string.Join(" ", words.Skip(1))));
                    return;
                case "click":
                    // The button is held for exactly one frame, and the return skips the extra
                    // frame that the other commands get.
                    Input.mousePosition = new Vector3(Number(1), Number(2), 0);
                    Input.mouseButtonDown = true;
                    Frame();
                    Input.mouseButtonDown = false;
                    return;
                case "tap":
                case "press":
                case "release":
                    // tap runs down and then up in one call, press runs only down, and release
                    // runs only up.
                    Touch(words[1], words[0] != "release", words[0] != "press");
                    break;
                case "move":
                    var transform = Named(words[1]).transform;
                    transform.position = new Vector3(Number(2), Number(3), Number(4));
                    // An optional fifth number sets the yaw alone and replaces any earlier
                    // rotation.
                    if (words.Length > 5) transform.rotation = Quaternion.Euler(0, Number(5), 0);
                    break;
                case "load":
                    Load((int)Number(1));
                    break;
                default:
                    throw new FormatException("no such command");
            }
            // Only tap, press, release, move and load reach this line, so scripts see each of them
            // within one frame.
            Frame();
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
        {
            // Bad input is reported and the run goes on; an exception of any other type, such as
            // one thrown from a script, still propagates.
            Console.WriteLine($"\"{line}\": {e.Message}");
        }
    }

    static void Frame()
    {
        Engine.Step(FrameTime);
        // LoadLevel only records the index, so the load happens after the frame that asked for it.
        if (Application.levelToLoad is int level) Load(level);
    }

    static void Load(int level)
    {
        // An unknown index throws here, before the running scene is cleared, so that scene keeps
        // going.
        var build = scenes[level];
        // The request is cleared so that Frame does not load the same level again.
        Application.levelToLoad = null;
        Engine.Clear();
        // The registered buttons belong to the old scene's objects, so they are dropped along with
        // them.
        buttons.Clear();
        build();
        Console.WriteLine("Loaded scene " + level);
        // The scene's first frame, where its scripts start, runs before any input reaches it.
        Engine.Step(FrameTime);
    }

    // A button is reached only while it is active in hierarchy and interactable.
    static void Touch(string name, bool down, bool up)
    {
        // The newest matching entry wins; a default tuple comes back when nothing matches, which
        // leaves button null.
        var (button, onDown, onUp) = buttons.LastOrDefault(b => b.button.name == name && b.button.activeInHierarchy && b.button.GetComponent<Button>().interactable);
        if (button == null) throw new ArgumentException("no button " + name + " to reach");
        // A null action is skipped, so pressing a button that is wired only for pointer up does
        // nothing.
        if (down) onDown?.Invoke();
        if (up) onUp?.Invoke();
    }

    static void Show(GameObject shown)
    {
        var t = shown.transform;
        Console.WriteLine($"{shown.name} active={shown.activeInHierarchy} position={t.position} euler={t.eulerAngles} scale={t.localScale}");
        // Skip(1) leaves out the Transform, which is always the first component and is printed
        // above.
        foreach (var component in shown.GetComponents<Component>().Skip(1))
        {
            var type = component.GetType();
            // Public fields and non-indexed properties are listed only when their declared type is
            // primitive or string and their value is not null, so a Button prints
            // interactable=True while references are left out.
            var values = type.GetFields().Select(f => (f.Name, f.FieldType, Value: f.GetValue(component)))
                .Concat(type.GetProperties().Where(p => p.GetIndexParameters().Length == 0).Select(p => (p.Name, p.PropertyType, Value: p.GetValue(component))))
                .Where(m => (m.Item2.IsPrimitive || m.Item2 == typeof(string)) && m.Value != null)
                .Select(m => m.Name + "=" + Convert.ToString(m.Value, CultureInfo.InvariantCulture));
            Console.WriteLine("  " + type.Name + " " + string.Join(" ", values));
        }
    }
}
