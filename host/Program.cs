/*
 * Drives the game from standard input. Main resets the engine and sets the PlayerPrefs file from
 * the first argument, or else a file beside the program. It routes engine output to the console,
 * registers the scenes, boots and runs two frames. Each non-blank line is then echoed and passed
 * to Execute, whose errors are printed after a ? without ending the loop. Prefs are saved when
 * input ends, quit is typed, or the engine asks to quit.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host example: gives the engine stand-in the build list, starts the first scene and runs
/// frames, reading one typed command a line. It prints scene changes, logs, sounds and opened
/// URLs as they come.
/// </summary>
public static class Program
{
    const string Help = @"commands:
  click <object>        click the button on that object (its onClick)
  key <KeyCode>         press a key (Space, Escape, A, D, LeftArrow, RightArrow, ...)
  touch <x> <y>         tap the screen at a point (1080 x 1920, origin bottom left)
  hold <x> <y>          touch and keep holding; release ends it
  release               end a held touch
  contact <a> <b>       report a contact between two named objects (exit <a> <b> for its end)
  wait <seconds>        run the frames of that many seconds
  show                  the scene's name and each active text
  quit                  end";

    public static int Main(string[] args)
    {
        Engine.Reset();
        Engine.PrefsFile = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "playerprefs.txt");
        Engine.Output += Console.WriteLine;
        Scenes.Register();
        Engine.Boot();
        Engine.Frames(2);
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "") continue;
            Console.WriteLine("> " + line.Trim());
            try { Execute(line); }
            catch (Exception e) { Console.WriteLine("? " + e.Message); }
            // Execute treats quit as a no-op, so the loop ends here.
            if (line.Trim() == "quit") break;
        }
        PlayerPrefs.Save();
        return 0;
    }

    /// <summary>Runs one typed command.</summary>
    public static void Execute(string line)
    {
        // Empty entries are dropped, so extra spaces are fine. A missing argument throws an index
        // error, which Main prints as an error line.
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Counting scene log entries before the command lets the last step tell whether the
        // command loaded a scene.
        int scenes = Engine.Log.Count(l => l.StartsWith("scene"));
        switch (w[0])
        {
            case "click":
                var button = Find(w[1]).GetComponent<Button>();
                if (button == null || !button.isActiveAndEnabled || !button.interactable) throw new Exception(w[1] + " is not a button that can be clicked");
                button.onClick.Invoke();
                Engine.Frames(1);
                break;
            case "key":
                // Key names parse case-insensitively, so space works like Space; an unknown name
                // throws.
                Input.PressKey(Enum.Parse<KeyCode>(w[1], true));
                Engine.Frames(2);
                break;
            case "touch":
            case "hold":
                Input.Touch(new Vector2(float.Parse(w[1]), float.Parse(w[2])), w[0] == "hold");
                // A tap runs two frames but a hold only one, leaving the touch down until release.
                Engine.Frames(w[0] == "hold" ? 1 : 2);
                break;
            case "release":
                Input.Release();
                Engine.Frames(1);
                break;
            case "contact":
            case "exit":
                if (!Engine.Contact(Find(w[1]), Find(w[2]), w[0] == "exit")) throw new Exception("no enabled colliders on both");
                Engine.Frames(1);
                break;
            case "wait":
                Engine.Wait(float.Parse(w[1]));
                break;
            case "show":
                Console.WriteLine(Show());
                break;
            case "help":
                Console.WriteLine(Help);
                break;
            case "quit":
                break;
            default:
                throw new Exception("unknown command; type help");
        }
        // A scene that has just loaded starts before it is shown.
        if (Engine.Log.Count(l => l.StartsWith("scene")) != scenes) Engine.Frames(1);
    }

    /// <summary>
    /// Only active objects are found, so widgets on hidden panels can't be named in commands.
    /// </summary>
    static GameObject Find(string name) => GameObject.Find(name) ?? throw new Exception("no active object named " + name);

    /// <summary>The scene's name and each active text.</summary>
    public static string Show() =>
        "scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + Environment.NewLine +
        string.Join(Environment.NewLine, Engine.Texts().Select(t => "  " + t.name + ": " + t.text));
}
