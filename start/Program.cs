using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// The host's part: builds the scenes "Splash" and "Main" in code, runs the frames and passes a player's
/// typed input on, one command a line.
/// </summary>
public static class Program {

    public static void Main() => Run(Console.In);

    public static void Run(TextReader input)
    {
        Engine.Scene("Splash", Splash);
        Engine.Scene("Main", MainScene);
        SceneManager.LoadScene("Splash");
        string line;
        while (!Engine.quit && (line = input.ReadLine()) != null)
            Do(line);
    }

    public static void Do(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 2 && words[0] == "wait") Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
        else if (words.Length == 2 && words[0] == "press") Input.held.Add(words[1]);
        else if (words.Length == 2 && words[0] == "release") Input.held.Remove(words[1]);
        else if (words.Length == 3 && words[0] == "axis") Input.axes[words[1]] = float.Parse(words[2], CultureInfo.InvariantCulture);
        else if (words.Length >= 3 && words[0] == "click") Click(words[1], words[2], words.Length > 3 ? words[3] : null);
        else if (words.Length == 2 && words[0] == "show") Show(Engine.objects.Find(o => o.name == words[1]));
        else if (words.Length > 0) Engine.Log("Unknown command: " + line);
    }

    // What a menu button does: the public method on the object or on the first of its scripts that has it.
    static void Click(string name, string methodName, string argument)
    {
        var target = GameObject.Find(name);
        if (target == null) Engine.Log("No active object named " + name);
        else foreach (object receiver in new object[] { target }.Concat(target.components))
        {
            var method = receiver.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.Instance);
            if (method == null) continue;
            var args = method.GetParameters().Select(p => Convert.ChangeType(argument, p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
            Engine.Call(receiver, method, args);
            break;
        }
        Engine.Frame();
    }

    static void Show(GameObject target)
    {
        if (target != null) Engine.Log(FormattableString.Invariant(
            $"{target.name} at {target.transform.position}, velocity {target.GetComponent<Rigidbody>()?.velocity}, heading {target.transform.rotation.y:0}, active {target.activeInHierarchy}"));
    }

    static void Splash()
    {
        var splash = new GameObject("Splash");
        splash.AddComponent<SplashHandler>().fader = splash.AddComponent<Animator>();
        var music = new GameObject("Music");
        music.AddComponent<AudioSource>().clip = new AudioClip { name = "MenuTrack" };
        music.AddComponent<Animator>();
        var sound = music.AddComponent<SoundManager>();
        sound.musicToChange = new AudioClip { name = "RaceTrack" };
        sound.audio = new[] { new AudioClip { name = "Click" }, new AudioClip { name = "Splash" }, new AudioClip { name = "Crash" } };
    }

    static void MainScene()
    {
        var ui = new GameObject("MainUI");
        var label = new GameObject("PlayerLabel");
        label.transform.parent = ui.transform;
        var txt = label.AddComponent<Text>();
        txt.text = "Player 1";
        new GameObject("GameManager").AddComponent<GameManager>().MainUI = ui;

        var player = Engine.Prefab("PlayerInput");
        player.AddComponent<KeyboardInputHandler>().keys = new[] { "a", "d", "w", "s" };
        var customizer = new GameObject("InputCustomizer").AddComponent<InputCustomizer>();
        customizer.player = player;
        customizer.txt = txt;

        var wave = Box("Wave", new Vector3(0, 0, 0), new Vector3(40, 4, 2), false);
        wave.AddComponent<Rigidbody>().useGravity = false;
        var waveScript = wave.AddComponent<Wave>();
        for (int i = 0; i < 3; i++)
        {
            waveScript.tops[i] = Box("WaveTop", new Vector3(0, 0, 1.5f), new Vector3(40, 4, 1), true, wave);
            if (i > 0) waveScript.tops[i].active = false;
        }
        Box("BackWave", new Vector3(0, 0, -1.5f), new Vector3(40, 4, 1), true, wave);
        Box("RightMountain", new Vector3(0, 0, 70), new Vector3(40, 10, 4), false).tag = "Mountain";
        Box("LeftMountain", new Vector3(70, 0, 70), new Vector3(40, 10, 4), false).tag = "Mountain";

        Box("Rock", new Vector3(-15, 0, 60), new Vector3(4, 2, 2), true).AddComponent<BounceOffObs>();
        var explosion = Engine.Prefab("Explosion");
        Box("House", new Vector3(-5, 0, 60), new Vector3(4, 2, 2), true).AddComponent<KnockBackHouse>().explosion = explosion;
        Box("Reef", new Vector3(5, 0, 60), new Vector3(4, 2, 2), true).AddComponent<LethalObs>();
        Box("Seaweed", new Vector3(15, 0, 60), new Vector3(4, 2, 10), true).AddComponent<SlowDownObs>();

        var particle = Engine.Prefab("SplashEffect");
        for (int i = 1; i <= 4; i++)
        {
            var surfer = Box("Surfer" + i, new Vector3(i * 10 - 25, 0, 4), new Vector3(1, 1, 1), true);
            surfer.tag = "Player";
            var body = surfer.AddComponent<Rigidbody>();
            body.isKinematic = true;
            body.useGravity = false;
            var script = surfer.AddComponent<SurferTemplate>();
            script.particle = particle;
            script.crown = new GameObject("Crown");
            script.crown.transform.parent = surfer.transform;
            script.crown.active = false;
        }
    }

    static GameObject Box(string name, Vector3 position, Vector3 size, bool trigger, GameObject parent = null)
    {
        var box = new GameObject(name);
        box.transform.parent = parent?.transform;
        box.transform.position = position;
        var collider = box.AddComponent<Collider>();
        collider.isTrigger = trigger;
        collider.size = size;
        return box;
    }
}
