/*
 * Each test starts a game with Play.NewGame, moves the player to (525, -12), where DataBase.boss
 * turns true, and lets the game run with Play.Keys. It then checks the boss's fields, DataBase
 * flags, the shown panel and objects found by their clone names. Every test ends with
 * Play.NoErrors.
 */
using UnityEngine;
using Xunit;

// The boss fight.
public class BossTests
{
    /// <summary>
    /// Looked up by name on each read, so a test that needs the same boss across waits keeps it in
    /// a local.
    /// </summary>
    static Boss Boss => Play.Get<Boss>("Boss(Clone)");

    /// <summary>
    /// The fly-in test sees isstop turn false after 1 + 1.5 + 2 = 4.5 seconds, so this wait leaves
    /// the boss free to act.
    /// </summary>
    static void Enter()
    {
        Play.NewGame();
        Play.Place(Play.Player.gameObject, 525, -12);
        Play.Keys("wait 4.5");
    }

    [Fact]
    public void TheBossFliesInOnceAndIsLetGo()
    {
        Play.NewGame();
        var camera = Camera.main.GetComponent<MyCamera>();
        Play.Player.FlyState = true;
        Play.Place(Play.Player.gameObject, 525, -12);
        Play.Keys("wait 1");
        Assert.True(DataBase.boss);
        Assert.False(Play.Player.FlyState);
        Assert.Equal(15.14f, Camera.main.orthographicSize, 2);
        Assert.False(camera.normalmusic.isPlaying);
        Assert.True(camera.bossmusic.isPlaying);
        Assert.True(Boss.isstop);
        Play.Keys("wait 1.5");
        Assert.True(Boss.transform.GetChild(0).gameObject.activeSelf);
        Play.Keys("wait 2");
        Assert.Equal(1, Boss.transform.GetChild(0).GetComponent<SpriteRenderer>().color.a, 2);
        Assert.Equal(504.29f, Play.Player.transform.position.x, 1);
        Assert.False(Boss.isstop);
        Play.Keys("wait 1");
        // One more second after the intro there is still a single boss in AllEnemy, so the trigger
        // does not spawn a second one.
        Assert.Single(DataBase.AllEnemy.FindAll(e => e.name == "Boss(Clone)"));
        Play.NoErrors();
    }

    [Fact]
    public void TheBossUsesItsSkills()
    {
        Enter();
        Assert.True(Play.Until(() => Play.Find("BossSword(Clone)") != null, 30));
        Assert.True(Play.Until(() => Play.Find("BossSword(Clone)") == null, 5));
        Assert.True(Play.Until(() => Play.Find("龙卷风(Clone)") != null, 60));
        Assert.True(Play.Until(() => Play.Find("冲刺(Clone)") != null, 60));
        Assert.True(Play.Player.health < 196);
        Play.NoErrors();
    }

    [Fact]
    public void HitsShieldHurtDodgeAndKill()
    {
        Enter();
        var boss = Boss;
        // Hits only reach health while the boss is neither attacking nor shielded, so the test
        // first waits for both flags to clear.
        Assert.True(Play.Until(() => !boss.IsAttack && !boss.God, 10));
        boss.God = true;
        boss.GetAttack(5, Play.Player.gameObject);
        Assert.Equal(200, boss.health);
        Assert.NotNull(Play.Find("盾(Clone)"));
        boss.God = false;
        boss.GetAttack(5, Play.Player.gameObject);
        boss.GetAttack(5, Play.Player.gameObject);
        // With God set, the first 5-point hit leaves 200 and raises a shield. The next two hits
        // take 200 to 190.
        Assert.Equal(190, boss.health);
        Assert.Equal("gethurt2", Play.State(boss.gameObject));
        boss.GetAttack(5, Play.Player.gameObject);
        Assert.True(boss.GetComponent<BossBrain>().正在闪避);
        Play.Keys("wait 1.5");
        boss.God = false;
        // The skill number set here is the one the player gains: SKill[7] becomes 1 after the
        // 300-point killing blow.
        boss.haveskill = 7;
        boss.GetAttack(300, Play.Player.gameObject);
        Assert.True(DataBase.bossdie);
        Assert.Equal(1, Play.Player.SKill[7]);
        Play.Keys("wait 0.5");
        Assert.Null(Play.Find("Boss(Clone)"));
        Assert.NotNull(Play.Find("爆炸(Clone)"));
        // 0.5 + 0.6 = 1.1 seconds after the kill, the victory panel shows the game clock and the
        // game is frozen with timeScale 0.
        Play.Keys("wait 0.6");
        Assert.Equal("victory " + DataBase.DC.Gametime, Program.Panel());
        Assert.Equal(0, Time.timeScale);
        Play.NoErrors();
    }
}
