// The start: does the host's part, which Unity's scenes and player do for the scripts. It builds a
// scene (objects, names, components, inspector values), then reads the device's input from standard
// input, one event a line, runs one engine frame after each, and prints what a person would see.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Scenes
{
    private static int frames;
    private static string lastControls;
    private static string lastScene;

    public static void Main(string[] args)
    {
        string scene = args.Length > 0 ? args[0] : "android";
        Build(scene);
        string line;
        while (!Host.Quitting && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Feed(line);
            Console.Write(Seen());
        }
    }

    /// <summary>Builds the android, desktop or network scene.</summary>
    public static void Build(string scene)
    {
        Host.Reset();
        frames = 0;
        lastControls = null;
        lastScene = null;
        if (scene == "network")
        {
            new GameObject("Network").AddComponent<theNetwork>();
            GameObject spawnPoint = new GameObject("SpawnPoint");
            spawnPoint.transform.position = new Vector3(5, 0, 5);
            spawnPoint.transform.rotation = Quaternion.Euler(0, 90, 0);
            spawnPoint.AddComponent<Instantiate>();
            return;
        }
        new GameObject("sunLight");
        Box("navMesh_", new Vector3(857, 0, 826), new Vector3(2000, 1, 2000));
        GameObject icon = new GameObject("icon_3d");
        // In front of the camera at the origin, looking north: taps at y 400 and x 49, 145, 240,
        // 336 and 431 pick them.
        string[] targets = { "standing_man", "artefact", "church", "fountain", "tree" };
        for (int i = 0; i < targets.Length; i++)
        {
            Box(targets[i], new Vector3(4 * i - 8, 2.7f, 30), new Vector3(2, 4, 2));
        }
        GameObject main = new GameObject("MainCamera");
        main.AddComponent<Camera>();
        main.AddComponent<NetworkView>();
        GUIStyle style = new GUIStyle { font = new Font() };
        if (scene == "desktop")
        {
            main.transform.position = new Vector3(0, 2.7f, 0);
            FPSCamera desktop = main.AddComponent<FPSCamera>();
            desktop.style = style;
            desktop.icon_3d = icon.transform;
            return;
        }
        // The phone has a gyroscope and is held upright, so the camera starts level, facing north.
        SystemInfo.supportsGyroscope = true;
        Input.gyro.attitude = Quaternion.Inverse(Quaternion.Euler(90, 180, 0)) * Quaternion.Inverse(new Quaternion(0, 0, 1, 0));
        AndroidCamera android = main.AddComponent<AndroidCamera>();
        android.style = style;
        android.XMLFile = Text("guide.xml");
        android.icon_3d = icon.transform;
        // A low platform: a fix over it lifts the camera to 20.
        Box("bridge", new Vector3(40, 0.75f, 0), new Vector3(10, 0.5f, 10));
        GameObject audioGuide = new GameObject("audioGuide");
        audioGuide.transform.position = new Vector3(0, 2.7f, 10);
        audioGuide.AddComponent<AudioSource>().maxDistance = 25;
        AudioPlaybackControls controls = audioGuide.AddComponent<AudioPlaybackControls>();
        controls.pauseButtonTex = (Texture)Resources.Load("pause");
        controls.playButtonTex = (Texture)Resources.Load("play");
        controls.stopButtonTex = (Texture)Resources.Load("stop");
        Box("building", new Vector3(0, 5, -40), new Vector3(10, 10, 10)).AddComponent<CollisionMessages>().objectTransf = main.transform;
        Box("Graphics", new Vector3(0, 5, -80), new Vector3(10, 10, 10));
        // The walker goes with the camera, so walking into Graphics makes it touch.
        GameObject walker = Box("walker", new Vector3(0, 2.7f, 0), new Vector3(1, 1, 1));
        FollowTransform follow = walker.AddComponent<FollowTransform>();
        follow.targetTransform = main.transform;
        follow.faceForward = true;
        walker.AddComponent<navMeshScript>();
        GameObject statue = new GameObject("statue");
        statue.AddComponent<Renderer>();
        statue.AddComponent<objectVisibility>();
        Child(statue, "plinth").AddComponent<Renderer>();
        GameObject scaffold = Child(statue, "scaffold");
        scaffold.AddComponent<Renderer>();
        scaffold.active = false;
        new GameObject("quiz").AddComponent<Inventory>().XMLFile = Text("quiz.xml");
    }

    /// <summary>
    /// One line of input, then one frame: gps [LAT LON], gyro X Y Z W, tap X Y [TEXT], drag X Y DX
    /// DY, send OBJECT MESSAGE [ARG], join, leave, or an empty line.
    /// </summary>
    public static void Feed(string line)
    {
        string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float[] number = word.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : 0).ToArray();
        if (frames++ == 0)
        {
            // The location service is on when the first line is a gps line.
            Input.location.isEnabledByUser = word.Length > 0 && word[0] == "gps";
        }
        switch (word.Length > 0 ? word[0] : "")
        {
            case "gps":
                // A bare "gps" first line turns the service on before its first fix.
                if (number.Length > 1)
                {
                    Input.location.lastData = new LocationInfo { latitude = number[0], longitude = number[1] };
                }
                break;
            case "gyro":
                Input.gyro.attitude = new Quaternion(number[0], number[1], number[2], number[3]);
                break;
            case "tap":
                Host.Tap(number[0], number[1], word.Length > 3 ? string.Join(" ", word.Skip(3)) : null);
                break;
            case "drag":
                Input.touches = new Touch[] { new Touch { position = new Vector2(number[0], Screen.height - number[1]), deltaPosition = new Vector2(number[2], number[3]), deltaTime = Time.deltaTime, phase = TouchPhase.Moved } };
                break;
            case "send":
                object argument = word.Length > 3 ? (word[3] == "true" || word[3] == "false" ? (object)(word[3] == "true") : word[3]) : null;
                GameObject.Find(word[1]).SendMessage(word[2], argument, SendMessageOptions.RequireReceiver);
                break;
            case "join":
                Host.Join();
                break;
            case "leave":
                Host.Leave();
                break;
        }
        Host.Frame();
    }

    /// <summary>
    /// What a person sees after a frame: the camera and, when they changed, the GUI controls drawn,
    /// what the scripts spawned, showed or hid and the audio that plays.
    /// </summary>
    public static string Seen()
    {
        StringWriter seen = new StringWriter();
        Camera camera = Camera.main;
        if (camera != null)
        {
            seen.WriteLine("camera " + camera.transform.position + " facing " + camera.transform.forward + (camera.projectionMatrix.m33 == 1 ? " orthographic" : " perspective"));
        }
        string controls = string.Concat(Host.Controls.Select(control => "  " + control + Environment.NewLine));
        if (controls != lastControls)
        {
            seen.Write(controls);
            lastControls = controls;
        }
        string scene = "scene:";
        foreach (GameObject o in (GameObject[])UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))
        {
            if (o.name.EndsWith("(Clone)") || o.name == "icon_3d" || o.name == "walker")
            {
                scene += " " + o.name + " " + o.transform.position + (o.name == "walker" ? " facing " + o.transform.forward : "") + ";";
            }
        }
        foreach (Renderer renderer in (Renderer[])UnityEngine.Object.FindObjectsOfType(typeof(Renderer)))
        {
            scene += renderer.enabled ? "" : " hidden " + renderer.name + ";";
        }
        foreach (AudioSource audio in (AudioSource[])UnityEngine.Object.FindObjectsOfType(typeof(AudioSource)))
        {
            scene += audio.isPlaying ? " audio playing at " + audio.name + ";" : "";
        }
        if (scene != lastScene)
        {
            seen.WriteLine(scene);
            lastScene = scene;
        }
        return seen.ToString();
    }

    private static GameObject Box(string name, Vector3 position, Vector3 size)
    {
        GameObject box = new GameObject(name);
        box.transform.position = position;
        box.AddComponent<BoxCollider>().size = size;
        return box;
    }

    private static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    private static TextAsset Text(string file)
    {
        return new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", file)));
    }
}
