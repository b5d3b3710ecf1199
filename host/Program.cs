// The start: builds a scene, then echoes and runs typed commands, one a line, until quit or the end
// of input. See README.md for the commands.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;

public static class Program
{
    public static void Main(string[] args)
    {
        // UTF-8 output keeps non-ASCII names and text in the transcript readable.
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        // The first argument names the scene; with no arguments, StartScene is built.
        Scenes.Start(args.Length > 0 ? args[0] : "StartScene");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Each line is echoed before it runs, so the output reads as command followed by its
            // result.
            Console.WriteLine("> " + line);
            // Only the trimmed line is compared, so " quit " also ends the loop.
            if (line.Trim() == "quit") break;
            Commands.Run(line);
        }
    }
}

public static class Commands
{
    /// <summary>
    /// wait turns seconds into steps. For example, if fixedDeltaTime were 0.02, "wait 0.5" would
    /// run 25 steps.
    /// </summary>
    public static void Frames(int n) { for (int i = 0; i < n; i++) Engine.Step(); }

    /// <summary>GameObject names joined by '/' from a scene root.</summary>
    public static GameObject Find(string path)
    {
        // Splitting into at most two parts makes the first name a scene root and hands the rest to
        // Transform.Find as a child path. "UICanvas/ControllerPanel/attackPanel" finds the root
        // UICanvas, then "ControllerPanel/attackPanel" below it. When roots share a name, the
        // first match is used.
        string[] parts = path.Split('/', 2);
        GameObject root = Engine.roots.FirstOrDefault(g => g.name == parts[0]);
        if (root == null || parts.Length == 1) return root;
        return root.transform.Find(parts[1])?.gameObject;
    }

    public static void Run(string line)
    {
        // Runs of spaces count as one, and a blank line does nothing.
        string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0) return;
        // Every failure lands in the catch below and is reported without ending the loop: a
        // missing argument, a bad number, an unknown key name or a missing object.
        try
        {
            switch (a[0])
            {
                case "wait": Frames((int)Math.Round(float.Parse(a[1]) / Time.fixedDeltaTime)); break;
                case "call": Call(Need(a[1]), a[2], a.Skip(3).ToArray()); break;
                case "click": Click(Need(a[1])); break;
                // "-" as the target means a drop on nothing. The target is null and the mouse is
                // placed at the origin.
                case "drag": Drag(Need(a[1]), a[2] == "-" ? null : Need(a[2])); break;
                case "touch":
                    // Touches are cleared first, so "touch" alone lifts every finger. With x and y
                    // it leaves exactly one touch, finger 0.
                    Input.touches.Clear();
                    if (a.Length > 2) Input.touches.Add(new Touch { fingerId = 0, position = new Vector2(float.Parse(a[1]), float.Parse(a[2])) });
                    break;
                case "key":
                    var key = Enum.Parse<KeyCode>(a[1]);
                    // The key is held for exactly one step and released in the next, so both the
                    // press and the release are seen.
                    Input.Queue(key, true); Frames(1);
                    Input.Queue(key, false); Frames(1);
                    break;
                case "put": Need(a[1]).transform.position = new Vector3(float.Parse(a[2]), float.Parse(a[3]), 0); break;
                case "show": Console.WriteLine(Show(Need(a[1]))); break;
                default: Console.WriteLine("unknown command: " + a[0]); break;
            }
        }
        catch (Exception e) { Engine.Report(e); }
    }

    static GameObject Need(string path) => Find(path) ?? throw new ArgumentException("no object " + path);

    /// <summary>What a button's listener, an event trigger or an animation event does: a public method of the object's component.</summary>
    public static object Call(GameObject go, string method, params string[] args)
    {
        // The first component, in GetComponents order, that has a public instance method with this
        // name and argument count wins. Inherited methods count too. An exception inside the
        // method is reported and leaves the result null. A non-void method still prints its
        // result, in that case as "null".
        foreach (var c in go.GetComponents<Component>())
            foreach (var m in c.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
            {
                if (m.Name != method || m.GetParameters().Length != args.Length) continue;
                object[] values = m.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray();
                object result = null;
                try { result = m.Invoke(c, values); }
                catch (Exception e) { Engine.Report(e); }
                if (m.ReturnType != typeof(void)) Console.WriteLine(method + " = " + Format(result, 1));
                return result;
            }
        throw new ArgumentException($"no public method {method} with {args.Length} arguments on {go.name}");
    }

    /// <summary>
    /// Handles the text forms in this order: "-" is null for any reference type; enums are parsed
    /// by name; a GameObject or component is found by path, and First throws when the object lacks
    /// that component. Numbers go through ChangeType with the invariant culture.
    /// </summary>
    static object Convert(string s, Type t)
    {
        if (s == "-" && !t.IsValueType) return null;
        if (t == typeof(string)) return s;
        if (t.IsEnum) return Enum.Parse(t, s);
        if (t == typeof(GameObject)) return Need(s);
        if (typeof(Component).IsAssignableFrom(t)) return Need(s).GetComponents<Component>().First(t.IsInstanceOfType);
        return System.Convert.ChangeType(s, t, System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>The event system's click: pointer down, up and click handlers, unless a CanvasGroup lets rays through.</summary>
    static void Click(GameObject go)
    {
        // ToArray takes a snapshot of the handlers, so one that adds or removes components does
        // not disturb the loop. The order down, up, click follows a real click.
        if (Blocked(go)) { Console.WriteLine("blocked"); return; }
        var e = new PointerEventData { pointerEnter = go };
        foreach (var h in go.GetComponents<Component>().OfType<IPointerDownHandler>().ToArray()) h.OnPointerDown(e);
        foreach (var h in go.GetComponents<Component>().OfType<IPointerUpHandler>().ToArray()) h.OnPointerUp(e);
        foreach (var h in go.GetComponents<Component>().OfType<IPointerClickHandler>().ToArray()) h.OnPointerClick(e);
    }

    static bool Blocked(GameObject go)
    {
        // Walks from the object up through every parent. Any CanvasGroup with blocksRaycasts off
        // stops the event, so a button under the hidden skillButtonsBPanel prints "blocked".
        for (Transform t = go.transform; t != null; t = t.parent)
            if (t.GetComponent<CanvasGroup>() is CanvasGroup g && !g.blocksRaycasts) return true;
        return false;
    }

    static void Drag(GameObject go, GameObject target)
    {
        if (Blocked(go)) { Console.WriteLine("blocked"); return; }
        // pointerEnter carries the drop target, not the dragged object. The mouse is moved onto
        // the target so handlers that read its position see the drop point.
        var e = new PointerEventData { pointerEnter = target };
        Input.mousePosition = target != null ? target.transform.position : Vector3.zero;
        foreach (var h in go.GetComponents<Component>().OfType<IBeginDragHandler>().ToArray()) h.OnBeginDrag(e);
        foreach (var h in go.GetComponents<Component>().OfType<IDragHandler>().ToArray()) h.OnDrag(e);
        foreach (var h in go.GetComponents<Component>().OfType<IEndDragHandler>().ToArray()) h.OnEndDrag(e);
    }

    public static string Show(GameObject go)
    {
        var t = go.transform;
        // Prints only the z rotation, formatted to at most two decimals.
        string s = $"{go.name} tag={go.tag} active={go.activeInHierarchy} position={t.position} rotation={t.rotation.eulerAngles.z:0.##}\n  children: "
            + string.Join(", ", Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).name));
        foreach (var c in go.GetComponents<Component>())
        {
            // Transform is skipped because its state is already printed in the first line.
            if (c is Transform) continue;
            var fields = c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance);
            s += $"\n  {c.GetType().Name}: " + string.Join(" ", fields.Select(f => f.Name + "=" + Format(f.GetValue(c), 0)));
        }
        return s;
    }

    /// <summary>
    /// depth limits how far the output expands. Lists open only at depth 0 and 1, and objects with
    /// public fields open while depth is below 2. For example, a list field of 20 enemies shown at
    /// depth 0 prints 16 names and then ", …".
    /// </summary>
    static string Format(object v, int depth)
    {
        switch (v)
        {
            case null: return "null";
            case string str: return "\"" + str + "\"";
            // Uses Object's truth test, so a destroyed object prints "null" rather than a stale
            // name.
            case UnityEngine.Object o: return o ? o.name : "null";
            case float f: return f.ToString("0.###");
            case IEnumerable list when depth < 2:
                var items = list.Cast<object>().ToList();
                return "[" + string.Join(", ", items.Take(16).Select(x => Format(x, depth + 1))) + (items.Count > 16 ? ", …" : "") + "]";
        }
        Type type = v.GetType();
        var fields = type.GetFields(BindingFlags.Public | BindingFlags.Instance);
        // Primitives, enums, UnityEngine types such as Vector3, objects with no public fields, and
        // anything at depth 2 fall back to ToString.
        if (type.IsPrimitive || type.IsEnum || type.Namespace == "UnityEngine" || depth >= 2 || fields.Length == 0) return v.ToString();
        return "{" + string.Join(" ", fields.Select(f => f.Name + "=" + Format(f.GetValue(v), depth + 1))) + "}";
    }
}
