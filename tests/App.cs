// Runs the program as the example joins it: the example's scene, its frames and its commands, with
// what the program prints captured. Tests run one at a time, since the engine stand-in is one scene.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class App
{
    /// <summary>Builds the scene and runs the first frame; the server is used only when online.</summary>
    public static string Start(bool online = false)
    {
        Environment.SetEnvironmentVariable("STAIRS_SERVER", online ? Server.Url : null);
        Dalnolor.GUIManagerViewController.isShowPrices = false;
        return Capture(() =>
        {
            Scene.Build();
            Engine.Frame();
        });
    }

    /// <summary>Runs the commands as the example does, a frame after each; returns what was printed.</summary>
    public static string Do(params string[] commands)
    {
        return Capture(() =>
        {
            foreach (string command in commands)
            {
                Program.Run(command);
                Engine.Frame();
            }
        });
    }

    /// <summary>
    /// From the welcome view (in a language, when given) through a modern stair's measures
    /// (straight, or turning: 0 left, 1 right) to the list of the models that fit.
    /// </summary>
    public static void ModernModels(int turn = -1, bool online = false, string language = null)
    {
        string form = "SpecificationsViewController/modernPanel/" + (turn < 0 ? "simple/" : "turnanta/");
        Start(online);
        if (language != null) Do("click WelcomeViewController/" + language + "Button");
        Do("click WelcomeViewController/nextButtonWE", "click InsideOutside_ViewController/contentView/selectionPanelPrefab(Clone)[1]",
            "click InsideOutside_ViewController/nextButton", "click FamilyModelsViewController/contentView/Image_tempImg0_0",
            "click FamilyModelsViewController/nextButton", "call SpecificationsViewController/modernPanel ModernController.OnClickEventsStairsModel " + (turn < 0 ? 0 : 1));
        if (turn >= 0) Do("call SpecificationsViewController SpecificationsViewController.ChangeTypeOfTurn " + turn, "type " + form + "width 80");
        Do("type " + form + "lenght 330", "type " + form + "heigthFloorCeiling 270", "type " + form + "lenghtCavity 240",
            "type " + form + "widthCavity 80", "call SpecificationsViewController SpecificationsViewController.GoToNextScene");
    }

    /// <summary>From the welcome view through a modern U-shaped stair's seven measures (right turn) to the models; returns what was printed.</summary>
    public static string UShapeModels(bool online = false)
    {
        const string form = "SpecificationsViewController/modernPanel/uShape/";
        Start(online);
        return Do("click WelcomeViewController/nextButtonWE", "click InsideOutside_ViewController/contentView/selectionPanelPrefab(Clone)[1]",
            "click InsideOutside_ViewController/nextButton", "click FamilyModelsViewController/contentView/Image_tempImg0_0",
            "click FamilyModelsViewController/nextButton", "call SpecificationsViewController/modernPanel ModernController.OnClickEventsStairsModel 2",
            "type " + form + "lengthLeft 150", "type " + form + "lengthRight 150", "type " + form + "width 80", "type " + form + "heigthFloorCeiling 270",
            "type " + form + "lenghtLeftCavity 120", "type " + form + "lenghtRightCavity 120", "type " + form + "widthCavity 80",
            "call SpecificationsViewController SpecificationsViewController.GoToNextScene");
    }

    /// <summary>The same, then the tile-th model and Next to its details; returns what that Next printed.</summary>
    public static string ModernDetails(int tile, int turn = -1, bool online = false, string language = null)
    {
        ModernModels(turn, online, language);
        return Do("click StairsModels_ViewController/contentView/Image_imageContainerPrefab(Clone)[" + tile + "]", "click StairsModels_ViewController/nextButtonStair");
    }

    static string Capture(Action action)
    {
        TextWriter previous = Console.Out;
        var writer = new StringWriter();
        Console.SetOut(writer);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(previous);
        }
        return writer.ToString();
    }

    public static GameObject Object(string path)
    {
        return Scene.Find(path);
    }

    public static string Text(string path)
    {
        return Scene.Find(path).GetComponent<Text>().text;
    }

    public static bool Active(string path)
    {
        GameObject go = Scene.Find(path);
        return go != null && go.activeInHierarchy;
    }

    /// <summary>The texts of one language and view (null: the texts of every view) in the language file, read apart from the program.</summary>
    public static string LanguageText(string language, string view, string key)
    {
        string file = Path.Combine(AppContext.BaseDirectory, "Resources", "JSON", "Languages.json");
        using (var json = System.Text.Json.JsonDocument.Parse(File.ReadAllText(file)))
        {
            System.Text.Json.JsonElement texts = json.RootElement.GetProperty(language);
            return (view == null ? texts : texts.GetProperty(view)).GetProperty(key).GetString();
        }
    }
}

/// <summary>The server replacement from stubs/Server, started once on a free port for the tests that need it.</summary>
public static class Server
{
    static Process process;
    static string url;

    public static string Url
    {
        get
        {
            if (url == null) Launch();
            return url;
        }
    }

    static void Launch()
    {
        var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        listener.Start();
        int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        string dir = AppContext.BaseDirectory;
        string root = dir;
        while (!File.Exists(Path.Combine(root, "Stairs.sln"))) root = Path.GetDirectoryName(root);
        string configuration = dir.Contains(Path.DirectorySeparatorChar + "Release" + Path.DirectorySeparatorChar) ? "Release" : "Debug";
        string dll = Path.Combine(root, "stubs", "Server", "bin", configuration, "net10.0", "Server.dll");
        string store = Path.Combine(Path.GetTempPath(), "stairs-store-" + port);
        var start = new ProcessStartInfo("dotnet", "\"" + dll + "\" --urls http://127.0.0.1:" + port) { UseShellExecute = false, RedirectStandardOutput = true };
        start.Environment["STAIRS_SERVER_STORE"] = store;
        process = Process.Start(start);
        AppDomain.CurrentDomain.ProcessExit += (s, e) => { try { process.Kill(); } catch (InvalidOperationException) { } };
        url = "http://127.0.0.1:" + port;
        using (var client = new HttpClient())
        {
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    client.GetStringAsync(url + "/json").GetAwaiter().GetResult();
                    return;
                }
                catch (HttpRequestException)
                {
                    Thread.Sleep(100);
                }
            }
        }
        throw new InvalidOperationException("the server did not start");
    }
}

public static class Shown
{
    /// <summary>The texts that `show` prints under a path.</summary>
    public static System.Collections.Generic.List<string> Under(string prefix)
    {
        return Scene.Show().Where(line => line.StartsWith(prefix)).Select(line => line.Substring(line.IndexOf(": ") + 2)).ToList();
    }

    /// <summary>The titles of the model tiles, without the spaces the models view leaves.</summary>
    public static System.Collections.Generic.List<string> Models()
    {
        return Scene.Show().Where(line => line.StartsWith("StairsModels_ViewController/contentView/") && line.Contains("/title: "))
            .Select(line => line.Substring(line.IndexOf(": ") + 2).Trim()).ToList();
    }

    public static string Notice()
    {
        return Under("NotificationCenter/notifyPrefab(Clone)/_content").LastOrDefault();
    }
}
