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
        if (args.Length == 2)
        {
            Screen.width = int.Parse(args[0]);
            Screen.height = int.Parse(args[1]);
        }
        Scene.Build();
        Engine.Step();
        string line;
        while ((line = Console.ReadLine()) != null) Console.Write(Run(line));
    }

    /// <summary>Runs one command and gives back what it prints.</summary>
    public static string Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        switch (words[0])
        {
            case "frames":
                for (int i = int.Parse(words[1]); i > 0; i--) Engine.Step();
                return "";
            case "move":
                Scene.Find("Player").transform.position = new Vector3(Number(words[1]), Number(words[2]), 0);
                return "";
            case "call" when words.Length >= 3:
                // Object names may hold spaces: the method is the first word after the name that is found.
                for (int i = 2; i < words.Length; i++)
                {
                    GameObject target = Scene.Find(string.Join(" ", words.Take(i).Skip(1)));
                    if (target == null) continue;
                    target.SendMessage(words[i], words.Length > i + 1 ? string.Join(" ", words.Skip(i + 1)) : null);
                    return "";
                }
                return "no such object\n";
            case "set" when words.Length >= 4:
                for (int i = 2; i < words.Length - 1; i++)
                {
                    GameObject target = Scene.Find(string.Join(" ", words.Take(i).Skip(1)));
                    if (target == null) continue;
                    foreach (Component c in target.GetComponents<Component>())
                    {
                        FieldInfo field = c.GetType().GetField(words[i]);
                        if (field == null) continue;
                        field.SetValue(c, Convert.ChangeType(string.Join(" ", words.Skip(i + 1)), field.FieldType, CultureInfo.InvariantCulture));
                        return "";
                    }
                    return "no such field\n";
                }
                return "no such object\n";
            case "show":
                return Show();
        }
        return "commands: frames N | move X Y | call OBJECT METHOD [ARG] | set OBJECT FIELD VALUE | show\n";
    }

    static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    static string Show()
    {
        var all = Engine.objects.Where(o => o.activeInHierarchy).ToList();
        var text = new StringBuilder();
        text.AppendLine($"state {GameController.state}, mode {GameController.mode}, clock {Clock.state}, timeScale {Time.timeScale:0.##}");
        text.AppendLine("screens: " + string.Join(", ", Scene.Find("Menu").GetComponent<MenuNavigation>().screens.Where(s => s.activeInHierarchy).Select(s => s.name)));
        foreach (GameObject o in all) if (o.GetComponent<Text>() != null) text.AppendLine($"text {o.name}: {o.GetComponent<Text>().text}");
        text.AppendLine($"walls {Count(all, "Wall")}, coin walls {Count(all, "CoinWall")}, powerups {Count(all, "Powerup")}");
        GameObject pickup = all.Find(o => o.name == "Pickup");
        text.AppendLine($"pickup {(pickup == null ? "none" : pickup.transform.position.ToString())}, player {Scene.Find("Player").transform.position}");
        Transform lens = Scene.Find("Camera").transform;
        text.AppendLine($"camera {lens.position}, size {lens.GetComponent<Camera>().orthographicSize:0.##}");
        text.AppendLine("save " + JsonUtility.ToJson(SaveLoad.mySaveFile));
        text.AppendLine($"mute music {PlayerPrefs.GetInt(GameController.MUTE_MUSIC)}, sfx {PlayerPrefs.GetInt(GameController.MUTE_SFX)}");
        text.AppendLine("playing: " + string.Join(", ", all.Where(o => o.GetComponent<AudioSource>()?.isPlaying == true).Select(o => o.name)));
        Transform holder = Scene.Find("WallHolder").transform;
        foreach (GameObject o in all)
        {
            Animator anim = o.GetComponent<Animator>();
            if (anim != null && o.transform.root != holder) text.AppendLine($"animator {o.name}: {anim.lastTrigger ?? anim.lastState}");
        }
        return text.ToString();
    }

    static int Count(System.Collections.Generic.List<GameObject> objects, string tag)
    {
        return objects.Count(o => o.CompareTag(tag));
    }
}
