/*
 * Drives the game without a display. Main sizes the screen from two optional arguments and lets
 * Scene.Build lay out every object. It then runs one frame so the components load, feeds each
 * stdin line to Run and prints the reply. Run reaches the game only through the engine and scene
 * objects: frames steps the loop, move places the player, call and set find an object by name and
 * reach a method or public field on it, and show reads state, texts, walls, audio and animators
 * back as lines of text.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: does the host's part. It builds the scene, runs the frame loop and reads a user's commands
/// from standard input until its end. Arguments: screen width and height (1920 1080).
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        // Any other argument count keeps the default screen size; a non-numeric value makes
        // int.Parse throw and ends the program.
        if (args.Length == 2)
        {
            Screen.width = int.Parse(args[0]);
            Screen.height = int.Parse(args[1]);
        }
        Scene.Build();
        // One frame before reading commands wakes and starts the active objects, so the first
        // command already sees a loaded scene.
        Engine.Step();
        string line;
        while ((line = Console.ReadLine()) != null) Console.Write(Run(line));
    }

    /// <summary>Runs one command and gives back what it prints.</summary>
    public static string Run(string line)
    {
        // Repeated spaces collapse, so names are matched with single spaces between their words;
        // an empty or blank line prints nothing.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        switch (words[0])
        {
            // A mistyped or missing number falls through to the commands line.
            case "frames" when words.Length == 2 && int.TryParse(words[1], out int frames):
                // Runs N frames; a count of zero or less runs none.
                for (; frames > 0; frames--) Engine.Step();
                return "";
            case "move" when words.Length == 3 && Number(words[1], out float x) && Number(words[2], out float y):
                // Places the player at (x, y) on the z = 0 plane; Number reads in invariant
                // culture, so "1.5" works and "1,5" falls through to the commands line.
                Scene.Find("Player").transform.position = new Vector3(x, y, 0);
                return "";
            case "call" when words.Length >= 3:
                // Object names may hold spaces: the method is the first word after the name that is found.
                for (int i = 2; i < words.Length; i++)
                {
                    // Words 1 to i-1 form the name, so "call Main Camera Foo 2" tries "Main", then
                    // "Main Camera", which is found, and sends Foo with "2"; the shortest matching
                    // name wins.
                    GameObject target = Scene.Find(string.Join(" ", words.Take(i).Skip(1)));
                    if (target == null) continue;
                    // Everything after the method becomes one string argument, or null when
                    // nothing follows it.
                    target.SendMessage(words[i], words.Length > i + 1 ? string.Join(" ", words.Skip(i + 1)) : null);
                    return "";
                }
                return "no such object\n";
            case "set" when words.Length >= 4:
                // i stops before the last word, so at least one word is always left for the value.
                for (int i = 2; i < words.Length - 1; i++)
                {
                    GameObject target = Scene.Find(string.Join(" ", words.Take(i).Skip(1)));
                    if (target == null) continue;
                    // The first component with a public field of that name takes the value; when
                    // none has it the command ends with no such field rather than trying a longer
                    // object name.
                    foreach (Component c in target.GetComponents<Component>())
                    {
                        FieldInfo field = c.GetType().GetField(words[i]);
                        if (field == null) continue;
                        try
                        {
                            // The value is the rest of the line, converted to the field's type in
                            // invariant culture; a value that doesn't parse gives back the
                            // commands line.
                            field.SetValue(c, Convert.ChangeType(string.Join(" ", words.Skip(i + 1)), field.FieldType, CultureInfo.InvariantCulture));
                        }
                        catch (FormatException)
                        {
                            return Commands;
                        }
                        return "";
                    }
                    return "no such field\n";
                }
                return "no such object\n";
            case "show":
                return Show();
        }
        return Commands;
    }

    const string Commands = "commands: frames N | move X Y | call OBJECT METHOD [ARG] | set OBJECT FIELD VALUE | show\n";

    static bool Number(string word, out float value)
    {
        return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    static string Show()
    {
        // Only objects active in the hierarchy are listed, in Engine.objects order.
        var all = Engine.objects.Where(o => o.activeInHierarchy).ToList();
        var text = new StringBuilder();
        text.AppendLine($"state {GameController.state}, mode {GameController.mode}, clock {Clock.state}, timeScale {Time.timeScale:0.##}");
        text.AppendLine("screens: " + string.Join(", ", Scene.Find("Menu").GetComponent<MenuNavigation>().screens.Where(s => s.activeInHierarchy).Select(s => s.name)));
        foreach (GameObject o in all) if (o.GetComponent<Text>() != null) text.AppendLine($"text {o.name}: {o.GetComponent<Text>().text}");
        // Where to dodge and what to take: each wall, coin wall (its root once) and powerup with its place.
        foreach (GameObject o in all.Where(o => o.CompareTag("Wall"))) text.AppendLine($"wall {o.name} {o.transform.position}");
        // For each coin wall, counts only the coins whose own active flag is still set.
        foreach (CoinWall c in all.Select(o => o.GetComponent<CoinWall>()).Where(c => c != null))
        {
            text.AppendLine($"coin wall {c.name} {c.transform.position}, coins {c.coins.Count(coin => coin.activeSelf)}");
        }
        foreach (GameObject o in all.Where(o => o.CompareTag("Powerup"))) text.AppendLine($"powerup {o.name} {o.transform.position}");
        text.AppendLine($"player {Scene.Find("Player").transform.position}");
        Transform lens = Scene.Find("Camera").transform;
        text.AppendLine($"camera {lens.position}, size {lens.GetComponent<Camera>().orthographicSize:0.##}");
        text.AppendLine("save " + JsonUtility.ToJson(SaveLoad.mySaveFile));
        text.AppendLine($"mute music {PlayerPrefs.GetInt(GameController.MUTE_MUSIC)}, sfx {PlayerPrefs.GetInt(GameController.MUTE_SFX)}");
        text.AppendLine("playing: " + string.Join(", ", all.Where(o => o.GetComponent<AudioSource>()?.isPlaying == true).Select(o => o.name)));
        Transform holder = Scene.Find("WallHolder").transform;
        foreach (GameObject o in all)
        {
            Animator anim = o.GetComponent<Animator>();
            // Objects whose root is WallHolder are left out; every other animator shows its last
            // trigger, or its last state when no trigger is set.
            if (anim != null && o.transform.root != holder) text.AppendLine($"animator {o.name}: {anim.lastTrigger ?? anim.lastState}");
        }
        return text.ToString();
    }
}
