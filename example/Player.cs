/*
 * Drives the game from text actions. Start hooks up the scene builder, loads the Menu scene and
 * runs two frames. Do takes one action line and splits it into an action word and the rest, then
 * splits the rest into parts at " / ", so object names may contain spaces. send, enter and move
 * act on objects found by Find and end with one Engine.RunFrame after the switch; the other
 * actions return on their own. show prints an object through reflection, and Format turns each
 * value into text, recursing into collections and plain class instances.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using admob;
using Heyzap;
using TouchControlsKit;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

/// <summary>
/// Unity's side of play: the frames, and the player's actions, one a line, that Unity's input,
/// event system, physics and animation would turn into messages to the scripts.
/// </summary>
public static class Player
{
    public static void Start()
    {
        // Register comes before LoadScene so that Build is already subscribed to sceneLoaded when
        // the Menu scene loads.
        Scenes.Register();
        SceneManager.LoadScene("Menu");
        Engine.RunFrame();
        Engine.RunFrame();
    }

    public static void Do(string line)
    {
        // The line is split at the first space only. "send Car 1 / OnTriggerEnter / 3" gives the
        // word "send", the rest "Car 1 / OnTriggerEnter / 3" and the parts "Car 1",
        // "OnTriggerEnter" and "3".
        string[] words = line.Trim().Split(' ', 2);
        string rest = words.Length > 1 ? words[1] : "";
        string[] parts = rest.Split(" / ");
        switch (words[0])
        {
            // A blank or all-space line gives an empty action word and does nothing, not even a
            // frame.
            case "":
                return;
            case "send":
                // If the object is not found, Find gives null and no message is sent. A third part
                // is converted by Parse; without one, the message carries null.
                Find(parts[0])?.SendMessage(parts[1], parts.Length > 2 ? Parse(parts[2]) : null);
                break;
            case "enter":
                // In "enter A / B", B is the trigger and A receives OnTriggerEnter with B's
                // Collider, which is null if B has none.
                GameObject trigger = Find(parts[1]);
                if (trigger)
                    Find(parts[0])?.SendMessage("OnTriggerEnter", trigger.GetComponent<Collider>());
                break;
            case "move":
                // The second part must hold at least three numbers, as in "move Car 1 / 0 0 5";
                // fewer throw.
                float[] velocity = Numbers(parts[1]);
                Rigidbody body = Find(parts[0])?.GetComponent<Rigidbody>();
                if (body)
                    body.velocity = new Vector3(velocity[0], velocity[1], velocity[2]);
                break;
            case "drag":
                // drag reads two numbers straight from the rest, with no " / " parts. The touchpad
                // axes hold them for one frame and are then zeroed, so the drag does not carry on.
                float[] axes = Numbers(rest);
                InputManager.SetAxis("Touchpad", "Mouse X", axes[0]);
                InputManager.SetAxis("Touchpad", "Mouse Y", axes[1]);
                Engine.RunFrame();
                InputManager.SetAxis("Touchpad", "Mouse X", 0);
                InputManager.SetAxis("Touchpad", "Mouse Y", 0);
                return;
            case "key":
                // The rest must name a KeyCode member exactly, as in "key Escape"; no frame
                // follows.
                Engine.KeyUp(Enum.Parse<KeyCode>(rest));
                return;
            case "ad":
                if (rest == "heyzap")
                    HZIncentivizedAd.adReady = true;
                else if (rest == "unity")
                    Advertisement.adReady = true;
                else if (rest == "admob")
                    Admob.Instance().adReady = true;
                else
                    Console.WriteLine("unknown ad network: " + rest);
                return;
            case "wait":
                // Invariant culture, so "1.5" reads as one and a half whatever the system locale.
                Engine.RunSeconds(float.Parse(rest, CultureInfo.InvariantCulture));
                return;
            case "show":
                Show(Find(rest));
                return;
            default:
                Console.WriteLine("unknown action: " + line);
                return;
        }
        // Only send, enter and move reach this frame.
        Engine.RunFrame();
    }

    /// <summary>By name, an active object first, else an inactive one.</summary>
    public static GameObject Find(string name)
    {
        // OrderBy on !activeInHierarchy sorts false, the active objects, first. The sort is
        // stable, so among equals the order of Engine.Objects decides which of several same-named
        // objects wins.
        GameObject found = Engine.Objects.Where(g => g.name == name).OrderBy(g => !g.activeInHierarchy).FirstOrDefault();
        if (!found)
            Console.WriteLine("no object named " + name);
        return found;
    }

    static object Parse(string text)
    {
        // Order matters. float would also accept "3", so int is tried first. bool.TryParse ignores
        // case, so "True" becomes a bool. Text that fits none stays a string.
        if (bool.TryParse(text, out bool flag))
            return flag;
        if (int.TryParse(text, out int whole))
            return whole;
        if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float number))
            return number;
        return text;
    }

    static float[] Numbers(string text)
    {
        return text.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(n => float.Parse(n, CultureInfo.InvariantCulture)).ToArray();
    }

    /// <summary>Whether the object is active, and the public fields and properties of each component.</summary>
    static void Show(GameObject obj)
    {
        if (!obj)
            return;
        Console.WriteLine(obj.name + ": " + (obj.activeInHierarchy ? "active" : "inactive"));
        foreach (Component component in obj.GetComponents<Component>())
        {
            List<string> values = new List<string>();
            // Walks from the component's own type up to, but not including, Component.
            // DeclaredOnly lists each level's members once, most derived first, and leaves out
            // Component's and Object's own members.
            for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
            {
                BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
                // Delegate-typed fields are skipped here, and Quaternion properties on the next
                // line.
                values.AddRange(type.GetFields(flags).Where(f => !typeof(Delegate).IsAssignableFrom(f.FieldType)).Select(f => f.Name + " " + Format(f.GetValue(component))));
                values.AddRange(type.GetProperties(flags).Where(p => p.PropertyType != typeof(Quaternion)).Select(p => p.Name + " " + Format(p.GetValue(component))));
            }
            Console.WriteLine("  " + component.GetType().Name + ": " + string.Join(", ", values));
        }
    }

    static string Format(object value)
    {
        // Unity objects print by name, or as "null" when Unity's bool test is false; a Material
        // prints through its own ToString instead.
        if (value is Object obj)
            return !obj ? "null" : obj is Material ? obj.ToString() : obj.name;
        if (value is string text)
            return "\"" + text + "\"";
        // Strings are handled before this test because a string is also IEnumerable.
        if (value is IEnumerable items)
            return "[" + string.Join(", ", items.Cast<object>().Select(Format)) + "]";
        if (value is float number)
            return number.ToString("0.##", CultureInfo.InvariantCulture);
        // Other class instances print their public fields, recursively; structs such as Vector3
        // fall through to ToString.
        if (value != null && value.GetType().IsClass)
            return "{" + string.Join(", ", value.GetType().GetFields().Select(f => f.Name + " " + Format(f.GetValue(value)))) + "}";
        return value == null ? "null" : value.ToString();
    }
}
