// The host's part: starts the game from its first scene, as the engine would, then plays the player's
// commands from standard input, one a line (README.md lists them).
using System;
using System.Globalization;
using System.Linq;
using CnControls;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Commands run only once Splash has been built, woken and started. The loop ends when input
    /// runs out or a script calls Application.Quit, which sets Host.quit.
    /// </summary>
    public static void Main()
    {
        Scenes.Register();
        Host.Load("Splash");
        for (string line; !Host.quit && (line = Console.ReadLine()) != null;) Run(line);
    }

    /// <summary>Carries out one command; a line it can't carry out says so.</summary>
    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Runs of spaces collapse into one separator. Blank lines and lines starting with # are
        // skipped, so a command file can hold notes.
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        GameObject target = words.Length == 2 ? GameObject.Find(words[1]) : null;
        // Controller1 exists only in FreeRide under Controls, and Find sees only active objects,
        // so stick is null while either is hidden.
        GameObject stick = GameObject.Find("Controller1");
        try
        {
            if (words[0] == "wait" && words.Length == 2)
            {
                // Host.Run rounds to whole 1/30 s frames: "wait 0.5" runs 15 frames, and "wait
                // 0.01" runs none.
                Host.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
            }
            else if (words[0] == "show" && words.Length == 1)
            {
                foreach (GameObject root in Host.Roots) Show(root, "");
                Console.WriteLine("saved: " + string.Join(" ", Host.Prefs.Select(p => p.Key + "=" + p.Value)));
            }
            else if (words[0] == "key" && words.Length == 2)
            {
                // Input.down is cleared at the end of each frame, so the key counts for this one
                // frame only. The name ignores case.
                Host.Key(Enum.Parse<KeyCode>(words[1], true));
                Host.Frame();
            }
            else if ((words[0] == "fly" && target != null || words[0] == "stick" && words.Length == 3) && stick == null)
            {
                Console.WriteLine("the controls are hidden");
            }
            else if (words[0] == "stick" && words.Length == 3)
            {
                stick.GetComponent<SimpleJoystick>().Hold(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
            }
            else if (words[0] == "fly" && target != null)
            {
                GameObject drone = GameObject.FindWithTag("safe");
                drone.transform.position = target.transform.position;
                Host.Collide(drone, target);
                Host.Frame();
            }
            else if (Tap(GameObject.Find(words[0]), words.Skip(1).ToArray()))
            {
                Host.Frame();
            }
            else
            {
                Console.WriteLine("can't: " + line);
            }
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is InvalidCastException || e is OverflowException)
        {
            Console.WriteLine("can't: " + line);
        }
    }

    /// <summary>A tap on a button: its method called on the object's scripts that have it.</summary>
    static bool Tap(GameObject button, string[] words)
    {
        if (button == null || words.Length == 0 || words.Length > 2) return false;
        bool found = false;
        foreach (MonoBehaviour script in button.GetComponents<MonoBehaviour>())
            found |= Host.Send(script, words[0], words.Skip(1).ToArray());
        return found;
    }

    static void Show(GameObject o, string indent)
    {
        // An inactive object hides its whole subtree. A Text is shown in quotes, and a sprite name
        // in brackets, empty when unset.
        if (!o.activeSelf) return;
        Text text = o.GetComponent<Text>();
        Image image = o.GetComponent<Image>();
        Console.WriteLine(indent + o.name + (text != null ? " \"" + text.text + "\"" : "") + (image != null ? " [" + image.sprite?.name + "]" : ""));
        foreach (Transform child in o.transform) Show(child.gameObject, indent + "  ");
    }
}
