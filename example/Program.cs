// The start: builds the level, then plays the commands typed on standard input, one a line, and
// prints a status line after each. "D 2" holds D for 2 s, "D LeftShift 1.5" holds both,
// "wait 4" holds nothing, "click Continue" / "click Restart" / "click Escape" press a UI button.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Level.NewGame();
        Console.WriteLine(Status());
        string line;
        while (!Engine.Quit && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0) continue;
            Console.WriteLine(Command(line) ?? Status());
        }
    }

    /// <summary>Plays one typed command; returns an error text for a line it can't read.</summary>
    public static string Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words[0] == "click" && words.Length == 2)
        {
            var ui = GameObject.Find("UI")?.GetComponent<BaseUi>();
            var button = typeof(BaseUi).GetMethod(words[1]);
            if (ui is null || button is null || button.GetParameters().Length > 0) return "no button " + words[1];
            Engine.Press(() => button.Invoke(ui, null));
            Engine.Run(Time.fixedDeltaTime);
            return null;
        }
        if (!float.TryParse(words[^1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float seconds))
            return "usage: KEY... SECONDS | wait SECONDS | click Continue|Restart|Escape";
        var keys = new System.Collections.Generic.List<KeyCode>();
        foreach (string word in words[..^1].Where(w => w != "wait"))
        {
            if (!Enum.TryParse(word, true, out KeyCode key)) return "no key " + word + "; keys: " + string.Join(" ", Enum.GetNames<KeyCode>());
            keys.Add(key);
        }
        Engine.Keys.UnionWith(keys);
        Engine.Run(seconds);
        Engine.Keys.Clear();
        return null;
    }

    /// <summary>The open panel and the time it shows: "pause 12", "game over 40", "victory 90" or "none".</summary>
    public static string Panel()
    {
        Transform ui = GameObject.Find("UI")?.transform;
        if (ui is null) return "none";
        foreach (var (index, name, holder) in new[] { (1, "pause", 3), (2, "game over", 2), (3, "victory", 2) })
            if (ui.GetChild(index).gameObject.activeSelf)
                return name + " " + ui.GetChild(index).GetChild(holder).GetChild(0).GetComponent<UnityEngine.UI.Text>().text;
        return "none";
    }

    /// <summary>Time, player, camera, open panel, and the enemies within 15 of the player, where they are.</summary>
    public static string Status()
    {
        var camera = Camera.main;
        string text = $"t={Time.time:0.00} clock={DataBase.DC?.Gametime}";
        var player = GameObject.Find("Player")?.GetComponent<Player>();
        if (player is null) text += " player: not yet";
        else
        {
            text += $" player=({player.transform.position.x:0.00}, {player.transform.position.y:0.00}) hp={player.health:0}" +
                    $" anim={player.GetComponent<Animator>().GetCurrentAnimatorClipInfo(0)[0].clip.name}" + (player.FlyState ? " flying" : "");
        }
        text += $" camera x={camera?.transform.position.x:0.00} panel={Panel()}";
        if (player is not null && DataBase.DC is not null)
        {
            var near = DataBase.AllEnemy.Where(e => e && e != player.gameObject && Vector3.Distance(e.transform.position, player.transform.position) < 15)
                .Select(e => $"{e.name} {e.GetComponent<Base>().health:0} at ({e.transform.position.x:0.0}, {e.transform.position.y:0.0})");
            text += " near: " + (near.Any() ? string.Join(", ", near) : "none");
        }
        return text;
    }
}
