// Test helpers: a new game of the example's level, typed commands, and what the scene holds.
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    static int errors;

    /// <summary>A new game; with intro, it runs until the player has control.</summary>
    public static void NewGame(bool intro = true)
    {
        Level.NewGame();
        errors = Engine.Errors;
        if (intro) Keys("wait 7.5");
    }

    public static void Keys(string line) => Assert.Null(Program.Command(line));

    public static Player Player => DataBase.Player;
    public static GameObject Find(string name) => GameObject.Find(name);
    public static T Get<T>(string name) => Find(name).GetComponent<T>();
    public static string State(GameObject o) => o.GetComponent<Animator>().GetCurrentAnimatorClipInfo(0)[0].clip.name;

    /// <summary>Runs frames until the condition holds, for at most the given seconds.</summary>
    public static bool Until(System.Func<bool> condition, float seconds)
    {
        for (float t = 0; t < seconds; t += Time.fixedDeltaTime)
        {
            if (condition()) return true;
            Keys("wait 0.02");
        }
        return condition();
    }

    public static void Place(GameObject o, float x, float y) => o.transform.position = new Vector3(x, y, y / 2);

    /// <summary>No script has thrown since the game began.</summary>
    public static void NoErrors() => Assert.Equal(errors, Engine.Errors);
}
