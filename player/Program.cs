// The start: registers the game's scenes, loads the first one and runs the frame loop on the
// commands typed on standard input, one a line, until end of input or quit.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        // Scenes must be registered before LoadScene(0), because index 0 is looked up among the
        // registered scenes, and Register adds "Preload" first.
        Scenes.Register();
        SceneManager.LoadScene(0);
        // One frame runs before any command is read, so the first command acts on a scene that has
        // already had a frame.
        Host.Frame();
        string line;
        while (!Host.quitting && (line = Console.ReadLine()) != null)
            Execute(line);
        // If input ends without a quit command, the application is still quit here.
        if (!Host.quitting)
            Application.Quit();
    }

    /// <summary>wait SECONDS, down KEY, up KEY, tap KEY, swipe DX, click OBJECT, show OBJECT, quit.</summary>
    public static void Execute(string line)
    {
        // A count of 2 keeps everything after the first word as one argument, so "click Play
        // Button" gives "click" and "Play Button"; extra leading spaces in that remainder are
        // trimmed below.
        var words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        string argument = words.Length > 1 ? words[1].Trim() : "";
        KeyCode key;
        switch (words[0])
        {
            case "wait":
                // The invariant culture reads "0.5" the same on every machine; text that is not a
                // number throws FormatException, and nothing here catches it.
                Host.Run(float.Parse(argument, CultureInfo.InvariantCulture));
                return;
            case "down":
            case "up":
            case "tap":
                // The argument must be a KeyCode name as the enum spells it, such as "Space" or
                // "LeftArrow".
                if (!Enum.TryParse(argument, out key))
                {
                    Console.WriteLine("No key " + argument);
                    return;
                }
                // "tap" presses and then releases, with a frame after each, while "down" or "up"
                // does only one half, so a key can stay held across later waits.
                if (words[0] != "up")
                {
                    Host.Press(key);
                    Host.Frame();
                }
                if (words[0] != "down")
                {
                    Host.Release(key);
                    Host.Frame();
                }
                return;
            case "click":
            case "show":
                var go = Host.Find(argument);
                if (go == null)
                    Console.WriteLine("No object " + argument);
                else if (words[0] == "show")
                    Show(go);
                else
                {
                    Host.Click(go);
                    Host.Frame();
                }
                return;
            case "swipe":
                Host.SetMouseX(float.Parse(argument, CultureInfo.InvariantCulture));
                return;
            case "quit":
                Application.Quit();
                return;
        }
        // Any unknown command word reaches this line and prints the list of commands.
        Console.WriteLine("Commands: wait SECONDS, down KEY, up KEY, tap KEY, swipe DX, click OBJECT, show OBJECT, quit");
    }

    static void Show(GameObject go)
    {
        Console.WriteLine(go.name + (go.activeInHierarchy ? " active" : " inactive") + " at " + go.transform.position
            + " rotation " + go.transform.eulerAngles + " scale " + go.transform.localScale);
        // The true argument includes inactive children, so hidden graphics are listed too and
        // marked "(hidden)".
        foreach (var graphic in go.GetComponentsInChildren<Graphic>(true))
            Console.WriteLine("  " + graphic.name + (graphic is Text text ? " \"" + text.text + "\"" : "")
                + " alpha " + graphic.color.a.ToString("0.00", CultureInfo.InvariantCulture)
                + (graphic.gameObject.activeInHierarchy ? "" : " (hidden)"));
    }
}
