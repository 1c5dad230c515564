// The typed commands: a player's clicks, touches and the physics contacts that Unity would
// report, and `show` to read what the screen shows. Objects are named as in the scenes; NAME#N is
// the N-th active object of that name (from 0), as Instantiate gives copies one name.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public static class Commands
{
    /// <summary>
    /// Every number in a command is parsed with the invariant culture, so "0.5" means one half
    /// whatever the machine's locale.
    /// </summary>
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    /// <summary>
    /// Runs one command line; false when the player quits.
    /// </summary>
    public static bool Run(string line)
    {
        // Splitting drops empty entries, so runs of spaces count as one separator and a blank line
        // yields no words at all.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines whose first word starts with "#" do nothing and keep the session
        // going.
        if (w.Length == 0 || w[0].StartsWith("#"))
        {
            return true;
        }
        // A missing word, such as "click" with no method name, throws IndexOutOfRangeException and
        // a bad number throws FormatException; both land in the catch below, get printed, and the
        // session goes on.
        try
        {
            switch (w[0])
            {
                case "click":
                    Click(Find(w[1]), w[2], w.Skip(3).ToArray());
                    break;
                case "glyph":
                    Glyph(w.Skip(1).Select(n => int.Parse(n, Inv)).ToArray());
                    break;
                case "pointer":
                    Pointer(Find(w[1]), w[2], new Vector2(float.Parse(w[3], Inv), float.Parse(w[4], Inv)));
                    break;
                case "collide":
                    // Without a third word the speed handed to Host.Collide is the two objects'
                    // relative speed from Speed.
                    GameObject a = Find(w[1]), b = Find(w[2]);
                    Host.Collide(a, b, w.Length > 3 ? float.Parse(w[3], Inv) : Speed(a, b));
                    break;
                case "trigger":
                    Host.Trigger(Find(w[1]), Find(w[2]));
                    break;
                case "wait":
                    Host.Step(float.Parse(w[1], Inv));
                    break;
                case "show":
                    Show(Find(w[1]), string.Empty);
                    break;
                case "load":
                    SceneManager.LoadScene(w[1]);
                    break;
                case "pref":
                    Pref(w[1], w[2]);
                    break;
                case "quit":
                    return false;
                default:
                    Host.Out.WriteLine("unknown command: " + w[0]);
                    break;
            }
        }
        catch (Exception e)
        {
            // Reflection wraps an exception thrown inside an invoked method, so that inner
            // exception is printed in full with its stack trace; any other failure prints only its
            // message.
            Host.Out.WriteLine(e.InnerException != null ? e.InnerException.ToString() : e.Message);
        }
        return true;
    }

    /// <summary>
    /// Text after "#" is the index among the matches, 0 when absent; e.g. "Bot#1" is the second
    /// active object named "Bot". Matches are gathered depth-first, each parent before its
    /// children, over the roots in the order Host.Roots returns them, and an index past the last
    /// match throws.
    /// </summary>
    public static GameObject Find(string name)
    {
        string[] parts = name.Split('#');
        int index = parts.Length > 1 ? int.Parse(parts[1]) : 0;
        List<GameObject> found = new List<GameObject>();
        foreach (GameObject root in Host.Roots())
        {
            Collect(root, parts[0], found);
        }
        if (index >= found.Count)
        {
            throw new ArgumentException("no active object " + name);
        }
        return found[index];
    }

    static void Collect(GameObject go, string name, List<GameObject> found)
    {
        // Returning here skips the whole subtree, because the children of an inactive object are
        // inactive in the hierarchy too; a hidden panel's children are never found.
        if (!go.activeInHierarchy)
        {
            return;
        }
        if (go.name == name)
        {
            found.Add(go);
        }
        for (int i = 0; i < go.transform.childCount; i++)
        {
            Collect(go.transform.GetChild(i).gameObject, name, found);
        }
    }

    /// <summary>
    /// A button's message to the object; a property of that name is set instead, as dragging a
    /// slider sets its value. A method of several parameters is called on its component.
    /// </summary>
    static void Click(GameObject go, string method, string[] args)
    {
        int count = args.Length;
        // Components are tried in GetComponents order; on each, a method of that name with exactly
        // as many parameters as words given wins over a property, and the first component having
        // either ends the search.
        foreach (MonoBehaviour c in go.GetComponents<MonoBehaviour>())
        {
            MethodInfo m = c.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == count);
            if (m != null)
            {
                ParameterInfo[] ps = m.GetParameters();
                // Zero or one argument goes through SendMessage, so every component on the object
                // with a method of that name receives it, not only the matched one; the matched
                // method only supplies the type for converting the word.
                if (count == 0)
                {
                    go.SendMessage(method);
                }
                else if (count == 1)
                {
                    go.SendMessage(method, Convert(args[0], ps[0].ParameterType));
                }
                else
                {
                    // Two or more arguments go to the matched component alone, each word converted
                    // to the type of the parameter in the same position.
                    m.Invoke(c, args.Select((a, i) => Convert(a, ps[i].ParameterType)).ToArray());
                }
                return;
            }
            PropertyInfo p = c.GetType().GetProperty(method);
            // A property is set only when exactly one word is given; e.g. "click X value 0.5" on a
            // component with a writable float property named value sets it to 0.5f.
            if (p != null && p.CanWrite && count == 1)
            {
                p.SetValue(c, Convert(args[0], p.PropertyType));
                return;
            }
        }
        // Reached only when no component had a matching method or writable property; it prints
        // instead of throwing.
        Host.Out.WriteLine(go.name + " has no " + method);
    }

    /// <summary>
    /// Turns one command word into the given parameter type; any type not handled below receives
    /// the word itself as a string.
    /// </summary>
    static object Convert(string arg, Type type)
    {
        if (type == typeof(int))
        {
            return int.Parse(arg, Inv);
        }
        if (type == typeof(float))
        {
            return float.Parse(arg, Inv);
        }
        if (type == typeof(bool))
        {
            // Only "1" and lowercase "true" give true; "True", "0" or any other word give false.
            return arg == "1" || arg == "true";
        }
        if (type == typeof(Vector3))
        {
            // Parts are comma-separated, e.g. "1,2" gives (1, 2, 0) since a missing z is 0; a
            // single part throws when v[1] is read.
            float[] v = arg.Split(',').Select(n => float.Parse(n, Inv)).ToArray();
            return new Vector3(v[0], v[1], v.Length > 2 ? v[2] : 0f);
        }
        if (type.IsEnum)
        {
            // Enum.Parse accepts a member name, matched case-sensitively, or a number.
            return Enum.Parse(type, arg);
        }
        if (type == typeof(GameObject))
        {
            return Find(arg);
        }
        if (typeof(Component).IsAssignableFrom(type))
        {
            // The named object is looked up first, then its component of the parameter's type is
            // taken from it.
            return Find(arg).GetComponent(type);
        }
        return arg;
    }

    /// <summary>
    /// A font glyph of the given rectangle: sets the kerning pairs, trims it to the bounds and
    /// prints the kerning asked back and the trimmed fields.
    /// </summary>
    static void Glyph(int[] n)
    {
        // Words are x, y, width, height, four trim bounds, then pairs of character and kerning
        // amount; e.g. "glyph 0 0 10 12 1 1 8 9 65 -1" makes a 10 by 12 glyph, sets kerning -1
        // after character 65 and trims with 1 1 8 9. Fewer than eight numbers, or an unpaired last
        // word, throws.
        BMGlyph glyph = new BMGlyph { x = n[0], y = n[1], width = n[2], height = n[3] };
        for (int i = 8; i < n.Length; i += 2)
        {
            glyph.SetKerning(n[i], n[i + 1]);
        }
        // Kerning is set before the trim and read back after it, so the printed pairs are as they
        // stand once Trim has run.
        glyph.Trim(n[4], n[5], n[6], n[7]);
        for (int i = 8; i < n.Length; i += 2)
        {
            Host.Out.WriteLine("kerning after " + n[i] + ": " + glyph.GetKerning(n[i]));
        }
        Host.Out.WriteLine(string.Format(Inv, "trimmed: x {0}, y {1}, width {2}, height {3}, offsetX {4}, offsetY {5}",
            glyph.x, glyph.y, glyph.width, glyph.height, glyph.offsetX, glyph.offsetY));
    }

    static void Pointer(GameObject go, string kind, Vector2 position)
    {
        // The event is built with no EventSystem and only its position set; handlers see default
        // values for everything else.
        PointerEventData data = new PointerEventData(null);
        data.position = position;
        switch (kind)
        {
            case "down":
                go.GetComponent<IPointerDownHandler>().OnPointerDown(data);
                break;
            case "drag":
                go.GetComponent<IDragHandler>().OnDrag(data);
                break;
            // Any kind other than "down" or "drag" is sent as a pointer up; an object without the
            // matching handler fails, and Run prints the error.
            default:
                go.GetComponent<IPointerUpHandler>().OnPointerUp(data);
                break;
        }
    }

    /// <summary>
    /// An object without a Rigidbody counts as standing still; e.g. a moving at (3, 4, 0) against b
    /// with no body gives speed 5.
    /// </summary>
    static float Speed(GameObject a, GameObject b)
    {
        Rigidbody ra = a.GetComponent<Rigidbody>(), rb = b.GetComponent<Rigidbody>();
        Vector3 va = ra != null ? ra.velocity : Vector3.zero;
        Vector3 vb = rb != null ? rb.velocity : Vector3.zero;
        return (va - vb).magnitude;
    }

    static void Pref(string key, string value)
    {
        // Integer is tried first, then float, then string: "5" is stored as int 5, "0.5" and "1e3"
        // as floats 0.5 and 1000, and "abc" as a string; a value written as a whole number becomes
        // an int even for a key read as a float.
        if (int.TryParse(value, NumberStyles.Integer, Inv, out int i))
        {
            PlayerPrefs.SetInt(key, i);
        }
        else if (float.TryParse(value, NumberStyles.Float, Inv, out float f))
        {
            PlayerPrefs.SetFloat(key, f);
        }
        else
        {
            PlayerPrefs.SetString(key, value);
        }
    }

    /// <summary>
    /// Prints the object and its shown children with what each shows.
    /// </summary>
    static void Show(GameObject go, string indent)
    {
        List<string> shown = new List<string>();
        // Only the z angle is reported, and only when it is not 0; x and y rotations never appear.
        float angle = go.transform.eulerAngles.z;
        if (angle != 0f)
        {
            shown.Add("rotation " + angle.ToString("0.##", Inv));
        }
        Vector3 scale = go.transform.localScale;
        // Compared exactly, so any scale other than (1, 1, 1) is printed.
        if (scale != Vector3.one)
        {
            shown.Add("scale " + F(scale));
        }
        // Each recognised component adds one entry, in component order; components of other types
        // add nothing.
        foreach (Component c in go.GetComponents<Component>())
        {
            switch (c)
            {
                case UILabel label:
                    shown.Add("\"" + label.text + "\"");
                    break;
                case UISprite sprite:
                    // The width appears only when it is not 0.
                    shown.Add("sprite " + sprite.spriteName + (sprite.width != 0 ? " width " + sprite.width : string.Empty));
                    break;
                case UISlider slider:
                    shown.Add("slider " + slider.value.ToString(Inv));
                    break;
                case Camera camera:
                    shown.Add("size " + camera.orthographicSize.ToString("0.##", Inv));
                    break;
                case Stickman stickman:
                    shown.Add("health " + stickman.health + (stickman.isAlive ? string.Empty : " dead"));
                    break;
                case Rigidbody body:
                    shown.Add("velocity " + F(body.velocity));
                    break;
                case Light light:
                    shown.Add("light " + light.intensity.ToString("0.##", Inv));
                    break;
                case AudioSource source:
                    shown.Add("playing " + (source.clip != null ? source.clip.name : "nothing") + " volume " + source.volume.ToString(Inv));
                    break;
            }
        }
        // One line per object: indent, name, world position, then the entries after a colon when
        // there are any.
        Host.Out.WriteLine(indent + go.name + " at " + F(go.transform.position) + (shown.Count > 0 ? ": " + string.Join(", ", shown) : string.Empty));
        for (int i = 0; i < go.transform.childCount; i++)
        {
            GameObject child = go.transform.GetChild(i).gameObject;
            // Only children active in themselves are printed, two spaces deeper per level; an
            // inactive child's whole subtree is left out.
            if (child.activeSelf)
            {
                Show(child, indent + "  ");
            }
        }
    }

    static string F(Vector3 v)
    {
        // At most two decimals, trailing zeros dropped; e.g. (1.234, 0, -10) prints as "(1.23, 0,
        // -10)".
        return string.Format(Inv, "({0:0.##}, {1:0.##}, {2:0.##})", v.x, v.y, v.z);
    }
}
