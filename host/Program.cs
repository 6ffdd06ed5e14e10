// The example that does the engine's part for the configurator: it builds the scene, runs the frames,
// and takes the user's input as typed commands, one a line, from standard input or from the file named
// as its argument. After each command it runs one frame. See README.md for the commands.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        Scene.Build();
        Engine.Frame();
        string line;
        while ((line = input.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            Run(line);
            Engine.Frame();
        }
    }

    /// <summary>Runs one command; what goes wrong is printed, and the run goes on.</summary>
    public static void Run(string line)
    {
        string[] words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words[0])
            {
                case "click": Click(Target(words[1])); break;
                case "type": Type(Target(words[1]), words.Length > 2 ? words[2] : string.Empty); break;
                // A listener's target may be hidden: the event belongs to another, shown object.
                case "call": Call(Scene.Find(words[1]) ?? throw new ArgumentException("no object " + words[1]), words[2]); break;
                case "pointer":
                    Input.SetPointer(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
                    break;
                case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1])); break;
                case "wait":
                    float until = Time.time + float.Parse(words[1], CultureInfo.InvariantCulture);
                    while (Time.time < until) Engine.Frame();
                    break;
                case "show": foreach (string shown in Scene.Show()) Console.WriteLine(shown); break;
                default: Console.WriteLine("! unknown command " + words[0]); break;
            }
        }
        catch (Exception e)
        {
            Exception error = e is TargetInvocationException ? e.InnerException : e;
            Console.WriteLine("! " + (Environment.GetEnvironmentVariable("HOST_TRACE") != null ? error.ToString() : error.Message));
        }
    }

    static GameObject Target(string path)
    {
        GameObject go = Scene.Find(path);
        if (go == null) throw new ArgumentException("no object " + path);
        if (!go.activeInHierarchy) throw new ArgumentException(path + " is not active");
        return go;
    }

    /// <summary>A tap: pointer down and up on the object's handlers, then its button's onClick.</summary>
    public static void Click(GameObject go)
    {
        var data = new PointerEventData(null) { position = Input.mousePosition, pointerPress = go };
        foreach (IPointerDownHandler handler in go.GetComponents<IPointerDownHandler>()) handler.OnPointerDown(data);
        foreach (IPointerUpHandler handler in go.GetComponents<IPointerUpHandler>()) handler.OnPointerUp(data);
        Button button = go.GetComponent<Button>();
        if (button != null && button.interactable && button.enabled) button.onClick.Invoke();
    }

    /// <summary>The input field's text becomes TEXT, and its end-of-edit event runs.</summary>
    public static void Type(GameObject go, string text)
    {
        InputField field = go.GetComponent<InputField>();
        field.text = text;
        field.onEndEdit.Invoke(text);
    }

    /// <summary>A public method that the scene wires to an event, run as that event would run it.</summary>
    public static void Call(GameObject go, string what)
    {
        string[] parts = what.Split(' ', 2);
        string[] names = parts[0].Split('.');
        // GameObject.SetActive is wired like a component's method.
        object component = names[0] == "GameObject" ? go : go.GetComponents<Component>().First(c => c.GetType().Name == names[0]);
        MethodInfo method = component.GetType().GetMethods().First(m => m.Name == names[1] && m.GetParameters().Length == (parts.Length > 1 ? 1 : 0));
        object[] arguments = null;
        if (parts.Length > 1)
        {
            Type type = method.GetParameters()[0].ParameterType;
            arguments = new[] { type.IsEnum ? Enum.Parse(type, parts[1]) : Convert.ChangeType(parts[1], type, CultureInfo.InvariantCulture) };
        }
        object result = method.Invoke(component, arguments);
        if (result is System.Collections.IEnumerator routine && component is MonoBehaviour behaviour) behaviour.StartCoroutine(routine);
    }
}
