/*
 * Reads commands from standard input one line at a time, splits each into words and runs it
 * against the scene. Each command can invoke component methods by reflection, send pointer and
 * drag events, fire collisions and triggers, toggle objects, advance time or print the hierarchy.
 * Each command is echoed with a "> " prefix before it runs, so its output follows it. The touch
 * field is shared state: the touch command moves it, and every pointer event built for press or
 * drag starts there. A failing command prints an error and the loop goes on; only quit or end of
 * input stops it, and then Engine.Quit runs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds the scene and runs it on typed commands, one a line (see the README's commands table).
/// </summary>
public static class Program
{
    /// <summary>
    /// Starts at the screen centre, for example (540, 960) on a 1080x1920 screen, until a touch
    /// command moves it. "touch off" leaves this value unchanged, so later presses and drags still
    /// start here.
    /// </summary>
    private static Vector2 touch = new Vector2(Screen.width / 2f, Screen.height / 2f);

    public static void Main()
    {
        Scene.Load();
        Engine.Step(0.02f);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines starting with # are skipped without an echo, so scripts can
            // carry their own notes.
            if (line.Length == 0 || line.StartsWith("#"))
                continue;
            Console.WriteLine("> " + line);
            List<string> args = new List<string>();
            // A token is either a double-quoted run or a run of non-space characters, and the
            // quotes are stripped. press Shop Buy "Gold Pack" 2 gives press, Shop, Buy, Gold Pack
            // and 2, and a lone "" becomes an empty argument.
            foreach (Match m in Regex.Matches(line, "\"[^\"]*\"|\\S+"))
                args.Add(m.Value.Trim('"'));
            if (args[0] == "quit")
                break;
            try
            {
                Run(args);
            }
            catch (Exception e)
            {
                // MethodInfo.Invoke wraps a handler's exception in TargetInvocationException, so
                // the inner one is reported. ArgumentException messages print without a type name.
                // These include the messages from the lookup helpers and the index-out-of-range
                // error from a command with too few words.
                Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                Console.WriteLine("error: " + (inner is ArgumentException ? "" : inner.GetType().Name + ": ") + inner.Message);
            }
        }
        Engine.Quit();
    }

    private static void Run(List<string> a)
    {
        // The optional fourth word. Only collide reads it, as the name of a descendant whose own
        // collider is used.
        string arg = a.Count > 3 ? a[3] : null;
        switch (a[0])
        {
            case "press":
                Press(Get(a[1]), a[2], a.GetRange(3, a.Count - 3));
                break;
            case "drag":
                Drag(Get(a[1]), new Vector2(Float(a[2]), Float(a[3])));
                break;
            case "touch":
                if (a[1] == "off")
                {
                    Engine.ClearTouch();
                }
                else
                {
                    touch = new Vector2(Float(a[1]), Float(a[2]));
                    Engine.SetTouch(touch);
                }
                break;
            case "collide":
                // Without a part name, the first collider anywhere under the object is used,
                // inactive ones included. The contact point is the chosen collider's own position.
                Collider part = arg == null ? FirstCollider(a[1]) : Part(a[1], arg);
                Engine.Collide(part, FirstCollider(a[2]), part.transform.position);
                break;
            case "enter":
                Engine.TriggerEnter(FirstCollider(a[1]), FirstCollider(a[2]));
                break;
            case "exit":
                Engine.TriggerExit(FirstCollider(a[1]), FirstCollider(a[2]));
                break;
            case "active":
                Get(a[1]).SetActive(a[2] == "on");
                break;
            case "wait":
                Engine.Run(Float(a[1]));
                break;
            case "show":
                Show(Get(a.Count > 1 ? a[1] : "."), 0);
                break;
            default:
                Console.WriteLine("error: unknown command " + a[0]);
                break;
        }
    }

    private static GameObject Get(string path)
    {
        // A path of "." means the scene root, and any other path goes to Scene.Find.
        GameObject go = path == "." ? Scene.Root : Scene.Find(path);
        if (go == null)
            throw new ArgumentException("no object at " + path);
        return go;
    }

    private static Collider FirstCollider(string path)
    {
        // The true argument includes inactive children, and the object itself is searched before
        // its children.
        Collider c = Get(path).GetComponentInChildren<Collider>(true);
        if (c == null)
            throw new ArgumentException("no collider in " + path);
        return c;
    }

    private static Collider Part(string path, string name)
    {
        Transform child = Child(Get(path).transform, name);
        Collider c = child == null ? null : child.GetComponent<Collider>();
        if (c == null)
            throw new ArgumentException("no collider on " + name + " in " + path);
        return c;
    }

    private static Transform Child(Transform parent, string name)
    {
        foreach (Transform child in parent)
        {
            // The search is depth first: a child's whole subtree is searched before its next
            // sibling. So a match deep under the first child wins over a direct child with the
            // same name further down.
            Transform found = child.name == name ? child : Child(child, name);
            if (found != null)
                return found;
        }
        return null;
    }

    private static float Float(string s)
    {
        // Invariant culture, so 0.5 parses the same under any locale.
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Calls public METHOD on the first component of go that has one whose parameters the ARGs fill.
    /// </summary>
    private static void Press(GameObject go, string method, List<string> args)
    {
        // Components are tried in GetComponents order, and each type's public instance methods in
        // reflection order. The first same-named method whose parameters fit is invoked, and the
        // search stops. A void method yields null from Invoke, so nothing is printed for it.
        foreach (Component c in go.GetComponents<Component>())
        {
            foreach (MethodInfo m in c.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
            {
                object[] values;
                if (m.Name == method && Fill(m.GetParameters(), args, out values))
                {
                    object result = m.Invoke(c, values);
                    if (result != null)
                        Console.WriteLine("= " + result);
                    return;
                }
            }
        }
        Console.WriteLine("error: no component of " + go.name + " has a public " + method + "(" + string.Join(", ", args) + ")");
    }

    /// <summary>
    /// One ARG a parameter, in order (a path for a GameObject or Transform); event data gets a tap,
    /// and optional parameters left over their defaults. False when the ARGs do not fit.
    /// </summary>
    private static bool Fill(ParameterInfo[] parameters, List<string> args, out object[] values)
    {
        values = new object[parameters.Length];
        int used = 0;
        for (int i = 0; i < parameters.Length; i++)
        {
            Type t = parameters[i].ParameterType;
            // Event data consumes no ARG; it is a fresh tap at the current touch position.
            if (typeof(BaseEventData).IsAssignableFrom(t))
            {
                values[i] = Pointer(touch);
            }
            else if (used < args.Count)
            {
                string arg = args[used++];
                // A value that cannot convert throws here, which ends the whole press with an
                // error instead of trying another overload. Example: for Buy(int index, bool free
                // = false) with the ARG "3", index gets 3, free gets its default false, and used
                // (1) equals the count.
                values[i] = t == typeof(string) ? arg
                    : t == typeof(GameObject) ? Get(arg)
                    : t == typeof(Transform) ? Get(arg).transform
                    : t.IsEnum ? Enum.Parse(t, arg)
                    : Convert.ChangeType(arg, t, CultureInfo.InvariantCulture);
            }
            else if (parameters[i].IsOptional)
            {
                values[i] = parameters[i].DefaultValue;
            }
            else
            {
                return false;
            }
        }
        // Extra ARGs reject the overload, so Buy above with "3 true false" does not match.
        return used == args.Count;
    }

    private static PointerEventData Pointer(Vector2 at)
    {
        PointerEventData data = new PointerEventData(null);
        data.position = at;
        data.pressPosition = at;
        data.clickTime = Time.unscaledTime;
        return data;
    }

    /// <summary>
    /// A drag gesture from the touch position by delta: pointer down, begin, one drag, end, pointer up.
    /// </summary>
    private static void Drag(GameObject go, Vector2 delta)
    {
        PointerEventData data = Pointer(touch);
        Send(go, "OnPointerDown", data);
        data.dragging = true;
        Send(go, "OnBeginDrag", data);
        data.delta = delta;
        // Only OnDrag and the calls after it see the moved position. With touch (540, 960) and
        // delta (0, -200), OnDrag, OnEndDrag and OnPointerUp get position (540, 760), while
        // pressPosition stays (540, 960).
        data.position = touch + delta;
        Send(go, "OnDrag", data);
        Send(go, "OnEndDrag", data);
        data.dragging = false;
        Send(go, "OnPointerUp", data);
    }

    /// <summary>
    /// The event to each component's public handler of that name: a handler interface's, or a
    /// method an EventTrigger would call.
    /// </summary>
    private static void Send(GameObject go, string name, PointerEventData data)
    {
        foreach (Component c in go.GetComponents<Component>())
        {
            // The PointerEventData overload is preferred, with a BaseEventData one as the
            // fallback. Components with neither are skipped without a message, so a drag on an
            // object with no handlers does nothing.
            MethodInfo m = c.GetType().GetMethod(name, new[] { typeof(PointerEventData) }) ?? c.GetType().GetMethod(name, new[] { typeof(BaseEventData) });
            if (m != null)
                m.Invoke(c, new object[] { data });
        }
    }

    /// <summary>
    /// Prints the subtree: one line an object, with its active flag and what it shows.
    /// </summary>
    private static void Show(GameObject go, int depth)
    {
        StringBuilder s = new StringBuilder();
        s.Append(' ', depth * 2).Append(go.name).Append(go.activeSelf ? " [on]" : " [off]");
        // UI objects carry a RectTransform and print no position; other objects print theirs only
        // when it is not the origin.
        if (!(go.transform is RectTransform) && go.transform.position != Vector3.zero)
            s.Append(" pos=").Append(go.transform.position.ToString());
        foreach (Component c in go.GetComponents<Component>())
        {
            // The else-if chain prints at most one kind of content for each component, but the
            // disabled check below runs for every component.
            if (c is Text)
                s.Append(" text=\"").Append(((Text)c).text).Append('"').Append(((Text)c).font == null ? "" : " font=" + ((Text)c).font.name);
            else if (c is TextMesh)
                s.Append(" text=\"").Append(((TextMesh)c).text).Append('"');
            else if (c is TMP_Text)
                s.Append(" text=\"").Append(((TMP_Text)c).text).Append('"');
            else if (c is Image)
                s.Append(" sprite=").Append(Name(((Image)c).sprite));
            else if (c is SpriteRenderer)
                s.Append(" sprite=").Append(Name(((SpriteRenderer)c).sprite));
            else if (c is Toggle)
                s.Append(" isOn=").Append(((Toggle)c).isOn);
            else if (c is AudioSource && ((AudioSource)c).isPlaying)
                s.Append(" playing=").Append(Name(((AudioSource)c).clip)).Append(((AudioSource)c).loop ? " (loop)" : "");
            else if (c is Animator && ((Animator)c).FiredTriggers.Count > 0)
                s.Append(" trigger=").Append(((Animator)c).FiredTriggers[((Animator)c).FiredTriggers.Count - 1]);
            if ((c is Behaviour && !((Behaviour)c).enabled) || (c is Renderer && !((Renderer)c).enabled))
                s.Append(' ').Append(c.GetType().Name).Append("=off");
        }
        // Newlines inside texts are printed as \n, so each object stays on one line.
        Console.WriteLine(s.ToString().Replace("\n", "\\n"));
        foreach (Transform child in go.transform)
            Show(child.gameObject, depth + 1);
    }

    private static string Name(UnityEngine.Object o)
    {
        // Unity's overloaded equality also treats destroyed objects as null, so they print as
        // none.
        return o == null ? "none" : o.name;
    }
}
