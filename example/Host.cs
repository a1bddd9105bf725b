// The start: plays Unity's part for the game's scripts. It registers the levels, loads level 0 as
// the player does, then reads commands from standard input, one a line ('#' starts a comment),
// for touches, clicks, physics events and frames. README.md lists the commands.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TouchControlsKit;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// The flags cover instance members of every visibility; Member adds DeclaredOnly at each level
    /// of the type chain, so a private field declared in a base class is still found.
    /// </summary>
    const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    public static void Main()
    {
        // The levels exist and level 0 is built and awoken before the first command is read; the
        // loop ends when standard input ends, and ReadLine then gives null.
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
            Run(line);
    }

    public static void Start()
    {
        // This must come before Load, because Engine.Load looks the index up among the registered
        // levels.
        Levels.Register();
        Engine.Load(0);
    }

    /// <summary>Carries out one command line; a command between frames ends as a frame would.</summary>
    public static void Run(string line)
    {
        // Text after the first '#' is dropped, and repeated spaces give no empty words, so a blank
        // or comment-only line returns here without ending a frame.
        string[] a = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0)
            return;
        try
        {
            Command(a);
        }
        catch (Exception e)
        {
            // A failed command, such as a missing object, a bad number or too few words, prints
            // one line and does not stop the host.
            Console.WriteLine(a[0] + ": " + e.Message);
        }
        // This runs after a failed command too, so destroys that are due and a requested level
        // load still happen before the next line.
        Engine.EndOfFrame();
    }

    static void Command(string[] a)
    {
        switch (a[0])
        {
            case "load":
                Application.LoadLevel(Int(a[1]));
                break;
            case "menu":
                // For example, "menu Career Time 0 3" picks car 0 and gives 3 to both careerLevel
                // and parkingLevel, then asks for level 2.
                MenuController.modeSec = a[1];
                MenuController.timeAndCrash = a[2];
                MenuController.carNumber = Int(a[3]);
                MenuController.careerLevel = MenuController.parkingLevel = Int(a[4]);
                Application.LoadLevel(2);
                break;
            case "run":
                // The seconds become 60-per-second frames, rounded: 0.5 gives 30 frames and 0.005
                // gives 0. Each frame is ended, so a load asked for during the run happens between
                // frames.
                for (int i = (int)Math.Round(Float(a[1]) * 60); i > 0; i--)
                {
                    Engine.Frame(1f / 60);
                    Engine.EndOfFrame();
                }
                break;
            case "down":
                Find(a[1]).SendMessage("OnPointerDown", new PointerEventData());
                break;
            case "up":
                Find(a[1]).SendMessage("OnPointerUp", new PointerEventData());
                break;
            case "click":
                // Type.GetMethod with only a name searches public methods, so a behaviour with
                // only a private method of that name is not matched. Engine.Call then takes a
                // method of any visibility.
                MonoBehaviour target = Find(a[1]).GetComponents<MonoBehaviour>().FirstOrDefault(b => b.GetType().GetMethod(a[2]) != null)
                    ?? throw new Exception(a[1] + " has no " + a[2]);
                // The optional number is boxed and passed only if the method found takes one
                // parameter; without it the argument is null.
                Engine.Call(target, a[2], a.Length > 3 ? Int(a[3]) : null);
                break;
            case "tilt":
                // Only the sideways tilt changes; y and z keep their last values.
                Input.acceleration = new Vector3(Float(a[1]), Input.acceleration.y, Input.acceleration.z);
                break;
            case "axis":
                Input.SetAxis(a[1], Float(a[2]));
                break;
            case "wheel":
                TCKInput.SetAxis("steeringWheel", "Horizontal", Float(a[1]));
                break;
            case "velocity":
                Find(a[1]).GetComponent<Rigidbody>().velocity = Vector(a, 2);
                break;
            case "move":
                Transform moved = Find(a[1]).transform;
                moved.position = Vector(a, 2);
                // The optional fourth number is a yaw in degrees about the up axis; without it the
                // rotation is reset to identity.
                moved.rotation = Quaternion.AngleAxis(a.Length > 5 ? Float(a[5]) : 0f, new Vector3(0, 1, 0));
                break;
            case "set":
                // Only one member below the component can be set. Value uses Convert.ChangeType,
                // so the member's type must be one that converts from a string, such as a number,
                // bool or string.
                string[] path = a[2].Split('.');
                object component = Component(Find(a[1]), path[0]);
                Member(component.GetType(), path[1], (f, p) =>
                {
                    if (f != null)
                        f.SetValue(component, Value(a[3], f.FieldType));
                    else
                        p.SetValue(component, Value(a[3], p.PropertyType));
                    // Member needs a result, so setting returns null.
                    return null;
                });
                break;
            case "enter":
            case "exit":
                Find(a[1]).SendMessage(a[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", Find(a[2]).GetComponent<Collider>());
                break;
            case "hit":
            case "part":
                // The Collision carries only the other object's collider.
                Find(a[1]).SendMessage(a[0] == "hit" ? "OnCollisionEnter" : "OnCollisionExit", new Collision { collider = Find(a[2]).GetComponent<Collider>() });
                break;
            case "show":
                Show(Find(a[1]));
                break;
            case "get":
                string[] members = a[2].Split('.');
                object value = Component(Find(a[1]), members[0]);
                // Any depth is walked, for example "get KMH Text.text"; a null partway through
                // throws and is reported.
                foreach (string name in members.Skip(1))
                {
                    object owner = value;
                    value = Member(owner.GetType(), name, (f, p) => f != null ? f.GetValue(owner) : p.GetValue(owner));
                }
                Console.WriteLine(a[1] + " " + a[2] + ": " + Text(value));
                break;
            case "prefs":
                Console.WriteLine(a[1] + ": int " + PlayerPrefs.GetInt(a[1]) + ", float " + Text(PlayerPrefs.GetFloat(a[1])));
                break;
            default:
                throw new Exception("unknown command");
        }
    }

    // A name or a tag among the level's objects, active ones first, never a prefab.
    static GameObject Find(string name)
    {
        // Engine.Objects also holds inactive objects and prefabs; an object whose root is marked
        // as a prefab is skipped.
        GameObject[] found = Engine.Objects.Where(g => !g.transform.root.gameObject.isPrefab && (g.name == name || g.tag == name)).ToArray();
        // An active match is preferred, so a closed panel is returned only when no active object
        // has that name or tag.
        return found.FirstOrDefault(g => g.activeInHierarchy) ?? found.FirstOrDefault() ?? throw new Exception("no object " + name);
    }

    /// <summary>
    /// Matches the short type name exactly, without a namespace, and takes the first such
    /// component.
    /// </summary>
    static object Component(GameObject g, string type) =>
        g.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == type) ?? throw new Exception(g.name + " has no " + type);

    static object Member(Type type, string name, Func<FieldInfo, PropertyInfo, object> use)
    {
        for (Type t = type; t != null; t = t.BaseType)
        {
            FieldInfo field = t.GetField(name, Members | BindingFlags.DeclaredOnly);
            PropertyInfo property = t.GetProperty(name, Members | BindingFlags.DeclaredOnly);
            // When a field and a property share the name, both go to the callback, and every
            // caller here tests the field first.
            if (field != null || property != null)
                return use(field, property);
        }
        throw new Exception(type.Name + " has no " + name);
    }

    static void Show(GameObject g)
    {
        // This is activeSelf, not activeInHierarchy, so a child of a closed panel can still show
        // as active.
        string line = g.name + ": active " + g.activeSelf;
        if (g.GetComponent<Text>() is Text text)
            line += ", text \"" + text.text + "\", color " + text.color + ", enabled " + text.enabled;
        if (g.GetComponent<Image>() is Image image)
            line += ", fill " + Text(image.fillAmount) + ", color " + image.color + ", enabled " + image.enabled;
        Console.WriteLine(line);
    }

    /// <summary>
    /// Invariant culture keeps the decimal point as '.', whatever the machine's locale.
    /// </summary>
    static string Text(object value) => value == null ? "null" : Convert.ToString(value, CultureInfo.InvariantCulture);

    static object Value(string text, Type type) => Convert.ChangeType(text, type, CultureInfo.InvariantCulture);

    /// <summary>
    /// Parsing is invariant as well, so "0,5" fails where "0.5" works.
    /// </summary>
    static int Int(string text) => int.Parse(text, CultureInfo.InvariantCulture);

    static float Float(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    /// <summary>
    /// Reads three numbers in a row starting at index from, so "velocity Araba 0 0 10" takes words
    /// 2, 3 and 4.
    /// </summary>
    static Vector3 Vector(string[] a, int from) => new Vector3(Float(a[from]), Float(a[from + 1]), Float(a[from + 2]));
}
