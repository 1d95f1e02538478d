// Stands in for the Unity player, the host's part of the engine: it loads the scenes, runs their
// frames and takes typed commands in place of touches.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using SmartLocalization.Editor;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Player
{
    // Stands in for the scene files: each scene holds one script of its class.
    static readonly Dictionary<string, Type> scenes = new Dictionary<string, Type>
    {
        ["MainMenu"] = typeof(MainMenu),
        ["Timeset"] = typeof(TimeSet),
        ["Pre-start"] = typeof(Prestart),
        ["Countup"] = typeof(Countup),
        ["Countdown"] = typeof(Countdown),
        ["Stopwatch"] = typeof(Stopwatch),
        ["Tabata"] = typeof(Tabata),
        ["EMOMset"] = typeof(EMOMset),
        ["EMOM"] = typeof(EMOM),
        ["CustomIntervalList"] = typeof(CustomIntervalList),
        ["CustomNew"] = typeof(CustomNew),
        ["CustomEdit"] = typeof(CustomEdit),
        ["ConfirmDelete"] = typeof(ConfirmDelete),
        ["CustomIntervalTimer"] = typeof(CustomIntervalTimer),
    };

    public static string sceneName;
    public static MonoBehaviour script;
    // The open scene's scripts: its own, then the labels added to it.
    internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();

    static void Main()
    {
        PlayerPrefs.Load();
        Load("MainMenu");
        string line;
        while (!Application.quitting && (line = Console.ReadLine()) != null && line != "quit")
        {
            try
            {
                Command(line);
            }
            catch (Exception e)
            {
                Console.WriteLine($"cannot do '{line}': {e.Message}");
            }
        }
    }

    public static void Load(string name)
    {
        if (!scenes.TryGetValue(name, out Type type))
        {
            Console.WriteLine($"scene '{name}' is not in the player's scene table");
            return;
        }
        foreach (MonoBehaviour behaviour in behaviours)
            Call(behaviour, "OnDestroy");
        behaviours.Clear();
        Console.WriteLine("scene " + name);
        sceneName = name;
        script = (MonoBehaviour)Activator.CreateInstance(type);
        // Each field of an engine object type gets a new object named after the field, where Unity
        // would use the objects the scene file links, so every scene opens with empty texts and
        // interactable buttons.
        foreach (FieldInfo field in type.GetFields().Where(f => typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType)))
            field.SetValue(script, Create(field.FieldType, field.Name));
        Add(script);
    }

    // One frame: each script's Update, then the scene asked for during it, if any.
    public static void Frame()
    {
        foreach (MonoBehaviour behaviour in behaviours.ToList())
            Call(behaviour, "Update");
        // A typed key counts as held for one frame only, while Unity's GetKey stays true for every
        // frame the key is down.
        Input.pressed = null;
        string next = SceneManager.pending;
        SceneManager.pending = null;
        if (next != null)
            Load(next);
    }

    public static void Command(string line)
    {
        string[] words = line.Split(' ', 3);
        string name = words.Length > 1 ? words[1] : "";
        string argument = words.Length > 2 ? words[2] : "";
        switch (words[0])
        {
            case "click":
                if (Field(name) is Button { interactable: false })
                    Console.WriteLine(name + " is not interactable");
                else if (!Call(script, name + "_OnClick"))
                    Console.WriteLine($"{sceneName} has no {name}_OnClick");
                break;
            case "type":
                ((InputField)Field(name)).text = argument;
                break;
            case "toggle":
                ((Toggle)Field(name)).isOn = argument == "on";
                break;
            case "select":
                ((Dropdown)Field(name)).value = int.Parse(argument);
                Call(script, name + "_OnValueChanged");
                break;
            case "key":
                Input.pressed = Enum.Parse<KeyCode>(name);
                break;
            case "wait":
                DateTime end = DateTime.Now.AddSeconds(double.Parse(name, CultureInfo.InvariantCulture));
                while (DateTime.Now < end && !Application.quitting)
                {
                    Frame();
                    Thread.Sleep(10);
                }
                break;
            case "show":
                Show();
                break;
            case "label":
                Add(new LocalizedText { name = "label", localizedKey = name });
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
        Frame();
    }

    static object Field(string name) => script.GetType().GetField(name)?.GetValue(script);

    static UnityEngine.Object Create(Type type, string name)
    {
        var created = (UnityEngine.Object)Activator.CreateInstance(type);
        created.name = name;
        return created;
    }

    // Places a script on a game object of the open scene, with the components it requires, and starts it.
    static void Add(MonoBehaviour behaviour)
    {
        behaviour.components.Add(behaviour);
        foreach (RequireComponent required in behaviour.GetType().GetCustomAttributes<RequireComponent>())
            behaviour.components.Add(Create(required.type, behaviour.name));
        behaviours.Add(behaviour);
        // Start runs here, as soon as the script is added, while Unity calls Start later, just
        // before the script's first Update.
        Call(behaviour, "Start");
    }

    // Calls a script's method as the engine does, printing what it throws; false when it has none.
    static bool Call(MonoBehaviour behaviour, string method)
    {
        MethodInfo info = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        try
        {
            info?.Invoke(behaviour, null);
        }
        catch (TargetInvocationException e)
        {
            Console.WriteLine($"{e.InnerException.GetType().Name}: {e.InnerException.Message}");
        }
        return info != null;
    }

    static void Show()
    {
        Console.WriteLine($"scene {sceneName}, sleep {(Screen.sleepTimeout == SleepTimeout.NeverSleep ? "NeverSleep" : "SystemSetting")}");
        foreach (FieldInfo field in script.GetType().GetFields())
        {
            string state = field.GetValue(script) switch
            {
                Text text => text.text,
                InputField input => input.text,
                Toggle toggle => toggle.isOn ? "on" : "off",
                Dropdown dropdown => $"[{string.Join(", ", dropdown.options)}] value {dropdown.value}",
                Button button => button.interactable ? "interactable" : "not interactable",
                Image image => $"sprite {image.sprite?.name ?? "none"}, colour {image.color}",
                _ => null,
            };
            if (state != null)
                Console.WriteLine($"{field.Name}: {state}");
        }
        foreach (LocalizedText label in behaviours.OfType<LocalizedText>())
            Console.WriteLine($"label {label.localizedKey}: {label.GetComponent<Text>().text}");
    }
}
