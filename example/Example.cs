// The start. It does what the Unity engine and its scenes would: builds the scenes "ui" and "gameplay",
// fills each script's public fields, runs frames, and takes typed clicks and triggers, one a line.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

/// <summary>
/// Main builds the menu scene, then passes each console line to Command until input ends, and the
/// tests call Start and Command in the same way. Command matches the first word, and each case has
/// a guard on word count and parsing, so any mismatch falls through to the help line. The two
/// builders make the scene objects and fill them by reflection through Fill. In gameplay, one
/// hidden timer object is made first and shared by every script that has a timer field.
/// </summary>
public static class Example
{
    const string Help = "commands: wait S | click SCRIPT.METHOD [N] | enter TAG | hit | gizmos | show NAME";

    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null) Command(line);
    }

    /// <summary>Registers both scenes and opens "ui", as the game does when it starts.</summary>
    public static void Start()
    {
        Engine.Register("ui", BuildMenu);
        Engine.Register("gameplay", BuildGameplay);
        Engine.Start("ui");
    }

    public static void Command(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            // "wait 0.1" runs Math.Round(0.1 / 0.02) = 5 frames; a number that fails to parse, or
            // an extra word, prints the help line instead.
            case "wait" when words.Length == 2 && float.TryParse(words[1], out float seconds):
                Engine.Run(seconds);
                break;
            // Click runs inside the guard, so an unknown script, a missing method, a wrong
            // argument count or a non-integer argument makes the guard false and prints the help
            // line.
            case "click" when words.Length is 2 or 3 && Click(words[1], words.Skip(2).ToArray()):
                break;
            case "enter" when words.Length == 2:
                // A new object, named and tagged with the typed word, carries the Collider that
                // each OnTriggerEnter receives; it stays in the scene's object list afterwards.
                Send("OnTriggerEnter", new GameObject(words[1]) { tag = words[1] }.AddComponent<Collider>());
                break;
            case "hit" when words.Length == 1:
                Send("OnCollisionEnter");
                break;
            case "gizmos" when words.Length == 1:
                Send("OnDrawGizmos");
                break;
            case "show" when words.Length == 2 && Engine.objects.Any(o => o.name == words[1]):
                // If several objects share the name, the first one created is reported.
                var shown = Engine.objects.First(o => o.name == words[1]);
                Debug.Log(shown.name + (shown.activeSelf ? " shown" : " hidden") + " at " + shown.transform.position + " turned " + shown.transform.rotation);
                break;
            default:
                Console.WriteLine(Help);
                break;
        }
    }

    /// <summary>Presses a button: calls the public method on the live script of that class.</summary>
    static bool Click(string target, string[] numbers)
    {
        var names = target.Split('.');
        // Scripts are searched in creation order, and hidden ones count too; if no class name
        // matches, script is null and method stays null.
        var script = Engine.Find<MonoBehaviour>().FirstOrDefault(s => s.GetType().Name == names[0]);
        // Only a target with exactly one dot is looked up, and GetMethod without flags finds
        // public methods only.
        var method = names.Length == 2 ? script?.GetType().GetMethod(names[1]) : null;
        // Every argument must parse as an int and match the parameter count; "click
        // MainMenu.select 3" invokes select(3).
        if (method == null || method.GetParameters().Length != numbers.Length || !numbers.All(n => int.TryParse(n, out _))) return false;
        method.Invoke(script, numbers.Select(n => (object)int.Parse(n)).ToArray());
        return true;
    }

    static void Send(string message, params object[] args)
    {
        // This reaches every script, hidden or not, because Find does not filter on activeSelf.
        // Call skips scripts that lack the method and passes args only to methods that take
        // parameters.
        foreach (var script in Engine.Find<MonoBehaviour>()) Engine.Call(script, message, args);
    }

    static void BuildMenu()
    {
        var menu = new GameObject("menu").AddComponent<MainMenu>();
        // The menu has no timer, so a timer field gets null. Fill leaves every new object hidden,
        // which is why the main panel is shown explicitly.
        Fill(menu, null);
        menu.mainpanel.SetActive(true);
        // Fill does not handle Button arrays, so 15 buttons are built here, each visible and
        // locked, with an Image whose colour the menu can set.
        menu.Levelbtn = new Button[15];
        for (int i = 0; i < menu.Levelbtn.Length; i++)
        {
            menu.Levelbtn[i] = new GameObject("Levelbtn[" + i + "]").AddComponent<Button>();
            menu.Levelbtn[i].interactable = false;
            menu.Levelbtn[i].gameObject.AddComponent<Image>();
        }
    }

    static void BuildGameplay()
    {
        // The timer is made first so that every later Fill can hand it to a field named timer,
        // including the Timerrs script's own.
        var timer = Hidden("timer");
        Fill(timer.AddComponent<Timerrs>(), timer);
        GameObject Holder(Type script)
        {
            var holder = new GameObject(script.Name);
            Fill(holder.AddComponent(script), timer);
            return holder;
        }
        // Each script gets a visible object named after its class, so its Awake, Start and Update
        // run once frames are played.
        foreach (var script in new[] { typeof(gameplay), typeof(Level_complete), typeof(coretu), typeof(eyesbliking), typeof(movey) }) Holder(script);
        // The kinematic body sits beside TriggerEnter, so the "hit" command has a body to change.
        Holder(typeof(TriggerEnter)).AddComponent<Rigidbody>().isKinematic = true;
        // The debris child hangs under the destructor's object, so removing that object either
        // takes the child with it or leaves it detached.
        new GameObject("debris").transform.parent = Holder(typeof(TimedObjectDestructor)).transform;
        var path = Holder(typeof(pathHolderScript));
        path.transform.position = new Vector3(0, 5, 0);
        for (int i = 1; i <= 3; i++)
        {
            var waypoint = new GameObject("waypoint" + i).transform;
            waypoint.parent = path.transform;
            // Positions are set directly, without adding the parent's offset: the waypoints stand
            // at (1,0,2), (2,0,4) and (3,0,6).
            waypoint.position = new Vector3(i, 0, 2 * i);
        }
    }

    /// <summary>
    /// Gives each empty public field an object of its own named after it, hidden, with the component the
    /// field wants; 15 for an array. A field named timer gets the scene's timer.
    /// </summary>
    static void Fill(Component script, GameObject timer)
    {
        // Only fields that read as null are filled, so values set by initializers are kept.
        // Value-type fields such as int read as boxed zeros and are skipped.
        foreach (var field in script.GetType().GetFields().Where(f => f.GetValue(script) == null))
        {
            if (field.Name == "timer") field.SetValue(script, timer);
            else if (field.FieldType == typeof(GameObject)) field.SetValue(script, Hidden(field.Name));
            else if (field.FieldType == typeof(GameObject[])) field.SetValue(script, Enumerable.Range(0, 15).Select(i => Hidden(field.Name + "[" + i + "]")).ToArray());
            else if (field.FieldType.IsSubclassOf(typeof(Component))) field.SetValue(script, Hidden(field.Name).AddComponent(field.FieldType));
        }
    }

    static GameObject Hidden(string name)
    {
        var hidden = new GameObject(name);
        // Builders run while Engine.quiet is set, so this hiding prints nothing. It also leaves
        // the object's first later SetActive call free to print, even when the state does not
        // change.
        hidden.SetActive(false);
        return hidden;
    }
}
