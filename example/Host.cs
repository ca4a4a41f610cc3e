/*
 * Drives a game session from text commands. Start resets the engine and the contact set, zeroes
 * both joystick axes, resolves the resources and prefs paths and loads MainMenu. Execute then
 * takes one command line at a time: Split turns it into words and Run dispatches on the first
 * word. Everything printed while a command runs is captured, echoed to the real console and
 * returned, and any exception becomes one "error:" line. Objects are found by name or by their
 * Text, and scripts receive taps, contacts and animator-state calls through reflection. The
 * contacts set carries over between Touch calls, so touching the same pair alternates between
 * enter and exit.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The engine's part of a session: loads the scenes and delivers the player's taps as typed commands.
public static class Host
{
    /// <summary>
    /// Private as well as public instance members, so Send also finds OnTrigger/OnCollision
    /// handlers declared private.
    /// </summary>
    const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
    /// <summary>
    /// Keys, built by Pair, of the object pairs now in contact: Touch adds a key on enter and
    /// removes it on exit. Start clears it, so a new session begins with no contacts.
    /// </summary>
    static readonly HashSet<string> contacts = new HashSet<string>();

    /// <summary>
    /// Null arguments fall back to searching for src/Resources and to a prefs file beside it. For
    /// example, resources at /repo/src/Resources give
    /// /repo/src/Resources/../../example/playerprefs.json, which is /repo/example/playerprefs.json.
    /// </summary>
    public static void Start(string resourcesPath = null, string prefsPath = null)
    {
        Engine.Reset();
        contacts.Clear();
        ETCInput.SetAxis("Horizontal", 0);
        ETCInput.SetAxis("Vertical", 0);
        Engine.ResourcesPath = resourcesPath ?? FindResources();
        Engine.PrefsPath = prefsPath ?? Path.Combine(Engine.ResourcesPath, "..", "..", "example", "playerprefs.json");
        Scenes.Register();
        SceneManager.LoadScene("MainMenu");
        Engine.Frame();
    }

    public static string FindResources()
    {
        // The current directory is tried first, then the application's base directory; each is
        // walked up to the file system root.
        foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
        {
            for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
            {
                string path = Path.Combine(dir.FullName, "src", "Resources");
                if (Directory.Exists(path))
                {
                    // The first folder found wins: running from /repo/example/bin finds
                    // /repo/src/Resources after two steps up.
                    return path;
                }
            }
        }
        // Reached only when neither walk finds a src/Resources folder.
        throw new DirectoryNotFoundException("src/Resources not found");
    }

    public static string Execute(string commandLine)
    {
        TextWriter console = Console.Out;
        var printed = new StringWriter();
        // Output is redirected for the whole command, so Run's messages and the results that Click
        // prints all land in the buffer.
        Console.SetOut(printed);
        try
        {
            Run(Split(commandLine));
        }
        catch (Exception e)
        {
            // Methods called through MethodInfo.Invoke raise TargetInvocationException around the
            // real error, so the inner type and message are reported instead.
            e = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
            Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
        }
        finally
        {
            // Restored in finally, so an exception never leaves Console pointing at the buffer.
            Console.SetOut(console);
        }
        // Echoed after restoring, so the caller sees the output live and also gets it back as the
        // return value.
        console.Write(printed.ToString());
        return printed.ToString();
    }

    /// <summary>
    /// a[0] is the command and the rest are its arguments. A missing required word throws
    /// ArgumentOutOfRangeException, which Execute reports as an error line. A blank line gives an
    /// empty list, so a[0] throws too.
    /// </summary>
    static void Run(List<string> a)
    {
        // Only click uses this optional fourth word; state reads a[3] itself.
        string arg = a.Count > 3 ? a[3] : null;
        switch (a[0])
        {
            case "click":
                Click(a[1], a[2], arg);
                // Only click and touch call Engine.Frame afterwards; the other commands leave it
                // to a later wait.
                Engine.Frame();
                break;
            case "axis":
                ETCInput.SetAxis(a[1], Number(a[2]));
                break;
            case "button":
                // Any value other than the exact text "1" releases the button.
                Input.SetButton(a[1], a[2] == "1");
                break;
            case "wait":
                Engine.Run(Number(a[1]));
                break;
            case "touch":
                Touch(Find(a[1]), Find(a[2]));
                Engine.Frame();
                break;
            case "state":
                // The time defaults to 0 when the fifth word is left out.
                State(Find(a[1]), a[2], a[3], a.Count > 4 ? Number(a[4]) : 0f);
                break;
            case "background":
                Engine.Pause(a[1] == "1");
                break;
            case "show":
                // Without an object name, the whole active scene is shown.
                Show(a.Count > 1 ? Find(a[1]) : null);
                break;
            case "quit":
                Engine.Quit();
                break;
            default:
                Console.WriteLine("commands: click <object> <method> [arg] | axis <name> <value> | button <name> <0|1> | wait <seconds> | touch <object> <other> | state <object> <Behaviour> <enter|update|exit> [time] | background <1|0> | show [object] | quit");
                break;
        }
    }

    // Words split on spaces; "double quotes" keep a name or text with spaces together.
    static List<string> Split(string line)
    {
        // Splitting on quotes makes every odd-indexed piece a quoted section, kept whole even if
        // it is empty or holds spaces; even-indexed pieces are split on spaces. For example, click
        // "Play Button" OnClick gives [click, Play Button, OnClick]. An unmatched quote turns the
        // rest of the line into one word.
        var words = new List<string>();
        foreach (var part in line.Trim().Split('"').Select((s, i) => new { s, i }))
        {
            if (part.i % 2 == 1)
                words.Add(part.s);
            else
                words.AddRange(part.s.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
        }
        return words;
    }

    static float Number(string s)
    {
        // Invariant culture, so "0.5" parses the same on every machine; a comma decimal or other
        // text throws FormatException.
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    // Active objects named so (a copy's "(Clone)" may be left out), then those whose Text shows that text.
    static IEnumerable<GameObject> Named(string name)
    {
        // The active set is taken once. Name matches, including a clone's "(Clone)" name, come
        // before Text matches, so an object matching both ways is listed twice.
        var active = Engine.Objects.Where(Active).ToList();
        return active.Where(o => o.name == name || o.name == name + "(Clone)")
            .Concat(active.Where(o => o.GetComponent<Text>() != null && o.GetComponent<Text>().text == name));
    }

    static bool Active(GameObject go)
    {
        // An object counts as active only if it and every ancestor have activeSelf set.
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            if (!t.gameObject.activeSelf)
                return false;
        }
        return true;
    }

    /// <summary>
    /// Depth-first: the object itself, then each child's subtree in child order.
    /// </summary>
    static IEnumerable<GameObject> Tree(GameObject go)
    {
        yield return go;
        for (int i = 0; i < go.transform.childCount; i++)
        {
            foreach (GameObject child in Tree(go.transform.GetChild(i).gameObject))
                yield return child;
        }
    }

    static GameObject Find(string name)
    {
        // Engine.Find is asked only when no active object matches by name or by text.
        GameObject go = Named(name).FirstOrDefault() ?? Engine.Find(name);
        if (go == null)
            throw new ArgumentException("no object " + name);
        return go;
    }

    // A tap: the public method on the object's components (or, as a button forwards it, on its parents').
    static void Click(string name, string method, string arg)
    {
        // An inactive object is reached only by SetActive, as a button's wiring would.
        foreach (GameObject go in method == "SetActive" ? Named(name).DefaultIfEmpty(Engine.Find(name)).Where(g => g != null) : Named(name))
        {
            // The search goes from the object up through its parents, and each level offers the
            // GameObject itself and then its components. The first method found stops the whole
            // search, so a parent's method is used only when nothing below has one.
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                foreach (object target in new object[] { t.gameObject }.Concat(t.gameObject.GetComponents<Component>()))
                {
                    // Only methods with zero or one parameter qualify, and the one whose parameter
                    // count fits the argument sorts first. With arg "3", a one-parameter overload
                    // beats a parameterless one; without an arg the order flips. If only the
                    // unfitting kind exists it is still called: with a default or null argument,
                    // or with the extra word ignored.
                    MethodInfo m = target.GetType().GetMethods().Where(x => x.Name == method && x.GetParameters().Length <= 1)
                        .OrderBy(x => x.GetParameters().Length == (arg == null ? 0 : 1) ? 0 : 1).FirstOrDefault();
                    if (m != null)
                    {
                        ParameterInfo[] ps = m.GetParameters();
                        // Convert turns the word into the parameter's type.
                        object result = m.Invoke(target, ps.Length == 0 ? null : new[] { Convert(arg, ps[0].ParameterType) });
                        // A non-null return value is printed into the captured output.
                        if (result != null)
                            Console.WriteLine(result);
                        return;
                    }
                }
            }
        }
        // A sample class that is no component: made and called.
        Type type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(x => x.GetTypes()).FirstOrDefault(x => x.FullName == name || x.Name == name);
        // Reached when no object or parent had the method. A type matched by full or simple name
        // is created with its parameterless constructor, and the method is called with no
        // arguments.
        if (type != null && !typeof(Component).IsAssignableFrom(type))
        {
            type.GetMethod(method).Invoke(Activator.CreateInstance(type), null);
            return;
        }
        // Also printed when objects matched by name but none of them, and none of their parents,
        // had the method.
        Console.WriteLine("no active object " + name + " with " + method);
    }

    static object Convert(string arg, Type type)
    {
        // Any event-data parameter receives a PointerEventData built by its first constructor with
        // every argument left null. If an arg is given, it is read as an x,y delta.
        if (typeof(BaseEventData).IsAssignableFrom(type))
        {
            ConstructorInfo ctor = typeof(PointerEventData).GetConstructors()[0];
            var e = (PointerEventData)ctor.Invoke(new object[ctor.GetParameters().Length]);
            e.delta = arg == null ? Vector2.zero : Vector(arg);
            return e;
        }
        if (arg == null)
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        if (type == typeof(string))
            return arg;
        if (type == typeof(bool))
            return bool.Parse(arg);
        if (type == typeof(Vector2))
            return Vector(arg);
        // GameObject and component parameters name another object, looked up with Find; a
        // component missing on it gives null.
        if (type == typeof(GameObject))
            return Find(arg);
        if (typeof(Component).IsAssignableFrom(type))
            return Find(arg).GetComponent(type);
        // Anything else is parsed as a float and then converted. "3" becomes int 3, and "2.5"
        // becomes 2, since the conversion rounds to even.
        return System.Convert.ChangeType(Number(arg), type, CultureInfo.InvariantCulture);
    }

    static Vector2 Vector(string s)
    {
        // Expects "x,y" as one word, since spaces were already split away; "1,2" works but "1, 2"
        // arrives as two words. A missing y throws IndexOutOfRangeException.
        string[] xy = s.Split(',');
        return new Vector2(Number(xy[0]), Number(xy[1]));
    }

    // The engine's contact, both ways: OnTriggerEnter where a component has it, else OnCollisionEnter;
    // touching the same pair again ends the contact (OnTriggerExit/OnCollisionExit).
    static void Touch(GameObject a, GameObject b)
    {
        // A successful Remove means the pair was in contact, so this touch is the exit; otherwise
        // the pair is recorded and the touch is an enter. Both objects get the same phase, each
        // told about the other.
        string phase = contacts.Remove(Pair(a, b)) ? "Exit" : "Enter";
        if (phase == "Enter")
            contacts.Add(Pair(a, b));
        Send(a, b, phase);
        Send(b, a, phase);
    }

    static string Pair(GameObject a, GameObject b)
    {
        // RuntimeHelpers.GetHashCode gives the identity hash, unaffected by any override. Ordering
        // the two makes (a,b) and (b,a) share a key: hashes 17 and 5 give "5:17" either way.
        int x = RuntimeHelpers.GetHashCode(a), y = RuntimeHelpers.GetHashCode(b);
        return Math.Min(x, y) + ":" + Math.Max(x, y);
    }

    static void Send(GameObject go, GameObject other, string phase)
    {
        // The other object's Collider goes to trigger handlers and a new Collision around it goes
        // to collision handlers. A component with both handlers gets only the trigger call, and
        // handlers match only by exact parameter type.
        Collider collider = other.GetComponent<Collider>();
        var collision = new Collision(other);
        foreach (MonoBehaviour c in go.GetComponents<MonoBehaviour>())
        {
            MethodInfo m = c.GetType().GetMethod("OnTrigger" + phase, All, null, new[] { typeof(Collider) }, null);
            if (m != null)
                m.Invoke(c, new object[] { collider });
            else if ((m = c.GetType().GetMethod("OnCollision" + phase, All, null, new[] { typeof(Collision) }, null)) != null)
                m.Invoke(c, new object[] { collision });
        }
    }

    static void State(GameObject go, string behaviour, string phase, float time)
    {
        // Every StateMachineBehaviour on the Animator whose class name matches is called with
        // layer 0 and a state info built from time. Any phase other than enter or update is
        // treated as exit.
        Animator animator = go.GetComponent<Animator>();
        foreach (StateMachineBehaviour b in animator.GetBehaviours<StateMachineBehaviour>().Where(x => x.GetType().Name == behaviour))
        {
            var info = new AnimatorStateInfo(time);
            if (phase == "enter")
                b.OnStateEnter(animator, info, 0);
            else if (phase == "update")
                b.OnStateUpdate(animator, info, 0);
            else
                b.OnStateExit(animator, info, 0);
        }
    }

    // Texts and bars of the active objects, or of one object and what is under it.
    static void Show(GameObject one)
    {
        IEnumerable<GameObject> objects;
        if (one == null)
        {
            // Prints the scene name and time scale, then every playing source that has a clip,
            // marking looped ones as music.
            Console.WriteLine("scene " + Scenes.Current + ", timeScale " + Time.timeScale);
            objects = Engine.Objects.Where(Active);
            foreach (AudioSource source in objects.SelectMany(o => o.GetComponents<AudioSource>()).Where(a => a.isPlaying && a.clip != null))
                Console.WriteLine("playing " + source.clip.name + (source.loop ? " (music)" : string.Empty) + " at volume " + source.volume);
        }
        else
        {
            // Position is shown to two decimals and rotation to one, in invariant culture.
            Vector3 p = one.transform.position, r = one.transform.eulerAngles;
            Console.WriteLine(one.name + (Active(one) ? " active" : " inactive") + string.Format(CultureInfo.InvariantCulture,
                " at ({0:0.##}, {1:0.##}, {2:0.##}) turned ({3:0.#}, {4:0.#}, {5:0.#})", p.x, p.y, p.z, r.x, r.y, r.z));
            objects = Tree(one).Where(Active);
            if (one.GetComponent<Animator>() != null)
            {
                // The stand-in's parameter table (Unity shows it in the Animator window).
                var parameters = (IDictionary<string, object>)typeof(Animator).GetField("parameters", All).GetValue(one.GetComponent<Animator>());
                // Reads the Animator's private parameters dictionary by reflection and prints each
                // entry as key=value.
                Console.WriteLine("animator: " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)));
            }
            // Lists only direct children that are active.
            string children = string.Join(", ", Tree(one).Where(o => o.transform.parent == one.transform && Active(o)).Select(o => o.name));
            if (children.Length > 0)
                Console.WriteLine("showing: " + children);
        }
        foreach (GameObject o in objects)
        {
            // The label is parent/name, one level only, which tells apart same-named children such
            // as several "label" objects.
            string path = (o.transform.parent != null ? o.transform.parent.name + "/" : string.Empty) + o.name;
            Text text = o.GetComponent<Text>();
            // Text is printed only when the component is enabled and the text is non-empty;
            // exactly red text is marked.
            if (text != null && text.enabled && !string.IsNullOrEmpty(text.text))
                Console.WriteLine(path + ": " + text.text + (text.color == Color.red ? " (red)" : string.Empty));
            Image image = o.GetComponent<Image>();
            // An Image counts as a bar only if the object's name ends in "Bar", in any case; its
            // fill amount is printed to three decimals.
            if (image != null && o.name.EndsWith("Bar", StringComparison.OrdinalIgnoreCase))
                Console.WriteLine(path + ": " + image.fillAmount.ToString("0.###", CultureInfo.InvariantCulture));
        }
    }
}
