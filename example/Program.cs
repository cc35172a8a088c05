// The start: does the engine's part. It loads "Splash", runs frames, then reads one command a line
// from standard input and runs a frame after each. README lists the commands.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Every host frame advances the engine by this fixed thirtieth of a second, so seconds map to
    /// frames at 30 a second.
    /// </summary>
    const float FrameTime = 1f / 30;

    public static void Main()
    {
        Scenes.Register();
        // LoadScene only records the name; the frames in Wait build the scene, run Awake and
        // Start, and give the splash time to move on.
        UnityEngine.SceneManagement.SceneManager.LoadScene("Splash");
        Wait(0.2f);
        string line;
        // Ends at end of input or once Engine.quit is set, by the quit command or by a script
        // calling Application.Quit; the frame after each command lets the loads and key presses it
        // requested take effect.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Command(line.Trim());
            Engine.Frame(FrameTime);
        }
        // When input just ran out, this still gives every active script its OnApplicationQuit
        // call.
        if (!Engine.quit)
            Application.Quit();
    }

    public static void Wait(float seconds)
    {
        // The count is the seconds rounded to whole frames: 0.2 seconds is 6 frames, 2.1 seconds
        // 63, and anything under half a frame runs none.
        for (int i = 0; i < Math.Round(seconds / FrameTime); i++)
            Engine.Frame(FrameTime);
    }

    public static void Command(string line)
    {
        // At most two words: the command, then the rest of the line as one argument, which may
        // hold spaces; a blank line yields no words and hits the null case.
        string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        // A missing argument, an unknown key name or an unparsable number throws inside this block
        // and is printed as an unreadable line, so the loop goes on.
        try
        {
            switch (words.FirstOrDefault())
            {
                case null:
                    break;
                case "key":
                    Engine.Press(Enum.Parse<KeyCode>(words[1]));
                    break;
                case "wait":
                    Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                // The game's enemy and bomb objects, which are not in these files, count these.
                case "kill":
                    Constant.killEnemy++;
                    break;
                case "defuse":
                    Constant.DifcuseBomb++;
                    break;
                case "show":
                    Show();
                    break;
                case "quit":
                    Application.Quit();
                    break;
                default:
                    // Any other word is read as Type.Method, for example WeaponManager.OnLeft; a
                    // word with no dot fails when the method name is read.
                    Click(words[0].Split('.'), words.Skip(1).FirstOrDefault());
                    break;
            }
        }
        catch (TargetInvocationException e)
        {
            // Exceptions thrown by the invoked handler arrive wrapped, so only the inner one is
            // printed.
            Console.WriteLine("exception: " + e.InnerException);
        }
        catch (Exception e)
        {
            Console.WriteLine("can't read \"" + line + "\": " + e.Message);
        }
    }

    // Calls a public method on the active script of that type, as a button's click does.
    static void Click(string[] target, string argument)
    {
        // Takes the first script whose type name matches and whose object is active, in object
        // creation order.
        MonoBehaviour script = Engine.objects.Where(o => o.activeSelf).SelectMany(o => o.GetComponents<MonoBehaviour>())
            .FirstOrDefault(s => s.GetType().Name == target[0]) ?? throw new ArgumentException("no active " + target[0]);
        // GetMethod by name alone finds only public methods and throws if the name is overloaded.
        MethodInfo method = script.GetType().GetMethod(target[1]) ?? throw new ArgumentException("no public method " + target[1]);
        // Every parameter gets the same argument: a GameObject parameter gets the active object of
        // that name, or null; any other type is converted from the text, and a missing argument
        // fails to convert for value types.
        object[] values = method.GetParameters().Select(p => p.ParameterType == typeof(GameObject)
            ? GameObject.Find(argument) : Convert.ChangeType(argument, p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        method.Invoke(script, values);
    }

    static void Show()
    {
        Console.WriteLine("scene: " + Engine.scene);
        foreach (GameObject o in Engine.objects.Where(o => o.activeSelf))
        {
            Text text = o.GetComponent<Text>();
            Image image = o.GetComponent<Image>();
            // Shows the text of a Text, otherwise the fill of an Image; when both are present the
            // Text wins.
            Console.WriteLine("  " + o.name + (text ? ": " + text.text : image ? ": fill " + image.fillAmount : ""));
        }
        // Saved keys print in sorted order, since the store is a sorted dictionary.
        foreach (var pref in PlayerPrefs.saved)
            Console.WriteLine("  saved " + pref.Key + " = " + pref.Value);
    }
}
