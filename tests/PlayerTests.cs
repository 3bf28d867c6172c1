/*
 * Checks the player's moves against a fresh game started with the intro already played through, so
 * each test begins with the player in control. The areas covered are walking and running, depth
 * limits, the camera, combos and their damage, lifting and throwing items, healing, sword flight,
 * and skills. Walker() moves the "walker" enemy two units in front of the player so that attacks
 * connect. Health numbers are traced from the enemy's 30 and the player's 196 at the start.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Moving, fighting, picking up, skills.
public class PlayerTests
{
    /// <summary>
    /// This is read again on each use, so a copy kept in a local stays fixed while the player
    /// moves.
    /// </summary>
    static Vector3 At => Play.Player.transform.position;

    [Fact]
    public void WalksRunsClimbsTurnsAndTheViewFollows()
    {
        Play.NewGame();
        Vector3 start = At;
        Play.Keys("D 1");
        // Walking covers 7 units per held second. The LeftShift second adds 13 more, giving start
        // + 20.
        Assert.Equal(start.x + 7, At.x, 1);
        Play.Keys("D LeftShift 1");
        Assert.Equal(start.x + 20, At.x, 1);
        Play.Keys("W 1");
        Assert.Equal(start.y + 3.5f, At.y, 1);
        // Depth follows the same rule Play.Place uses: z is half of y.
        Assert.Equal(At.y / 2, At.z, 1);
        Play.Keys("A 0.5");
        Assert.True(Play.Player.transform.localScale.x < 0);
        // After turning left, the camera comes to rest within 0.2 of MapCenter.Left + 10.
        Assert.InRange(DataBase.MapCenter.Left + 10 - Camera.main.transform.position.x, -0.2f, 0.2f);
        Assert.True(Play.Find("BackGround").transform.position.x > 0);
        Play.NoErrors();
    }

    [Fact]
    public void DepthLimitsAndReleasedKeysStopThePlayer()
    {
        Play.NewGame();
        Play.Keys("W 5");
        // The narrow ranges after 5 seconds of W and 8 seconds of S show that y stops at an upper
        // and a lower bound instead of going on.
        Assert.InRange(At.y, -5.48f, -5.3f);
        Play.Keys("S 8");
        Assert.InRange(At.y, -16.8f, -16.61f);
        float x = At.x;
        Play.Keys("wait 1");
        // With no key held, x must be exactly unchanged after a second, so released keys leave no
        // drift.
        Assert.Equal(x, At.x);
    }

    [Fact]
    public void LookatpointHoldsTheCameraThenLetsGo()
    {
        Play.NewGame();
        Play.Place(Play.Player.gameObject, 165, -12);
        Play.Keys("wait 0.1");
        // With the player placed at 165, the camera holds at 160. Once the player walks right past
        // 171, the camera is back on the player's x.
        Assert.Equal(160, Camera.main.transform.position.x, 1);
        Play.Keys("D 1");
        Play.Keys("wait 0.1");
        Assert.Equal(At.x, Camera.main.transform.position.x, 1);
        Assert.True(At.x > 171);
    }

    /// <summary>
    /// Places the walker two units ahead of the player at the same height so that the next attack
    /// reaches it.
    /// </summary>
    static EnemyBase Walker()
    {
        var walker = Play.Get<EnemyBase>("walker");
        Play.Place(walker.gameObject, At.x + 2, At.y);
        return walker;
    }

    [Fact]
    public void CombosHurtLaunchAndKillEnemies()
    {
        Play.NewGame();
        var walker = Walker();
        Play.Keys("J 0.1");
        Play.Keys("wait 0.2");
        // The first J hit takes the walker from 30 to 27, and the normal bar drops to 0.9. The K
        // follow-up does 9 more, leaving 18, and launches it (Sky). That makes three hits in a
        // row, and it has landed again within 1.2 seconds.
        Assert.Equal(27, walker.health);
        Assert.Equal("gethurt1", Play.State(walker.gameObject));
        Assert.Equal(0.9f, DataBase.NormalBar, 2);
        Play.Keys("wait 0.2");
        Play.Keys("K 0.1");
        Play.Keys("wait 0.3");
        Assert.Equal(18, walker.health);
        Assert.True(walker.Sky);
        Assert.Equal(3, walker.Continuitygetattack);
        Play.Keys("wait 1.2");
        Assert.False(walker.Sky);
        Play.Keys("wait 2");
        Assert.False(walker.isstop);
        // The walker is set to haveskill 3 and 2 health, so one J kills it. The kill takes it out
        // of AllEnemy, deactivates it and sets SKill[3] to 1, while the player keeps 196.
        walker.haveskill = 3;
        walker.health = 2;
        Walker();
        Play.Keys("J 0.1");
        Play.Keys("wait 2");
        Assert.DoesNotContain(walker.gameObject, DataBase.AllEnemy);
        Assert.False(walker.gameObject.activeSelf);
        Assert.Equal(1, Play.Player.SKill[3]);
        Assert.Equal(196, Play.Player.health);
        Play.NoErrors();
    }

    [Fact]
    public void ComboStepsFollowTheClipsThatExist()
    {
        Play.NewGame();
        Walker().God = true;
        // Each J press, 0.4 seconds apart, plays the next clip. A fourth press finds no further
        // clip and shows idle.
        foreach (string clip in new[] { "马步冲拳1", "马步冲拳2", "马步冲拳3" })
        {
            Play.Keys("J 0.05");
            Assert.Equal(clip, Play.State(Play.Player.gameObject));
            Play.Keys("wait 0.4");
        }
        Play.Keys("J 0.05");
        Assert.Equal("idle", Play.State(Play.Player.gameObject));
    }

    [Fact]
    public void GodTargetsShowTheShieldAndTakeNothing()
    {
        Play.NewGame();
        var walker = Walker();
        walker.God = true;
        Play.Keys("J 0.1");
        Play.Keys("wait 0.2");
        Assert.Equal(30, walker.health);
        // A God target keeps all 30 health and gets a "盾(Clone)" child.
        Assert.Contains(Enumerable.Range(0, walker.transform.childCount), i => walker.transform.GetChild(i).name == "盾(Clone)");
    }

    [Fact]
    public void LiftsTheNearestItemAndThrowsIt()
    {
        Play.NewGame();
        var barrel = Play.Get<爆炸物件>("爆炸物件");
        Play.Keys("L 0.1");
        // Pressing L far from any item lifts nothing. At (16, -13) it lifts the barrel and parents
        // it to the player's second child.
        Assert.Null(Play.Player.holdgameobject);
        Play.Place(Play.Player.gameObject, 16, -13);
        Play.Keys("wait 0.5");
        Play.Keys("L 0.1");
        Play.Keys("wait 0.5");
        Assert.Same(barrel.gameObject, Play.Player.holdgameobject);
        Assert.Same(Play.Player.transform.GetChild(1), barrel.transform.parent);
        float health = barrel.health;
        Play.Keys("J 0.1");
        Play.Keys("wait 0.1");
        Assert.Null(barrel.transform.parent);
        // Throwing with J detaches the barrel at an x speed above 30, and the landing costs it 4
        // health.
        Assert.True(barrel.GetComponent<Rigidbody2D>().velocity.x > 30);
        Play.Keys("wait 2");
        Assert.Equal(health - 4, barrel.health);
        Play.NoErrors();
    }

    [Fact]
    public void TheBarrelExplodesOnItsLastLanding()
    {
        Play.NewGame();
        var barrel = Play.Get<爆炸物件>("爆炸物件");
        var walker = Walker();
        Play.Place(walker.gameObject, 18, -13);
        // With 4 health and Sky set, the barrel's landing destroys it, which is why it compares
        // equal to null. The walker at x 18 drops from 30 to 10.
        barrel.health = 4;
        barrel.Sky = true;
        Play.Keys("wait 0.5");
        Assert.True(barrel == null);
        Assert.Equal(10, walker.health);
    }

    [Fact]
    public void TheMedKitHeals()
    {
        Play.NewGame();
        // The 50 damage lowers the health bar. L at x 179 then restores full health and bar, and
        // removes 医疗包.
        Play.Player.GetAttack(50, null);
        Play.Keys("wait 4");
        Play.Place(Play.Player.gameObject, 179, -12);
        Assert.True(DataBase.PlayerHealthBar < 1);
        Play.Keys("L 0.1");
        Play.Keys("wait 0.3");
        Assert.Equal(200, Play.Player.health);
        Assert.Equal(1, DataBase.PlayerHealthBar);
        Assert.Null(Play.Find("医疗包"));
    }

    [Fact]
    public void TheSwordStartsFlightUntilAHitBringsThePlayerDown()
    {
        Play.NewGame();
        // Picking up the spawned sword with L enters flight. That activates the fifth child, swaps
        // in Flyanimator and settles y near -8.14.
        Play.Player.SpawnSword(At + new Vector3(2, 0, 0));
        Play.Keys("wait 2.5");
        Play.Keys("L 0.1");
        Play.Keys("wait 1.5");
        Assert.True(Play.Player.FlyState);
        Assert.True(Play.Player.transform.GetChild(4).gameObject.activeSelf);
        Assert.Same(Play.Player.Flyanimator, Play.Player.GetComponent<Animator>().runtimeAnimatorController);
        Assert.Equal(-8.14f, At.y, 1);
        float x = At.x;
        // Running in flight covers 8 units in half a second and leaves a ghost(Clone).
        Play.Keys("D LeftShift 0.5");
        Assert.Equal(x + 8, At.x, 1);
        Assert.NotNull(Play.Find("ghost(Clone)"));
        // A 10-point hit ends the fly look: within two seconds the controller is
        // FlyanimatorNoraml.
        Play.Player.GetAttack(10, null);
        Play.Keys("wait 2");
        Assert.Same(Play.Player.FlyanimatorNoraml, Play.Player.GetComponent<Animator>().runtimeAnimatorController);
        Play.NoErrors();
    }

    [Fact]
    public void SkillsFirePunchSealAndGod()
    {
        Play.NewGame();
        var walker = Walker();
        Play.Player.SKill[1] = 1;
        Play.Player.SKill[12] = 1;
        // With SKill[1] set, D LeftShift L makes the player God for the fire punch. That takes the
        // walker from 30 to 10, and God is off again within half a second.
        Play.Keys("D LeftShift L 0.1");
        Assert.True(Play.Player.God);
        Play.Keys("wait 0.1");
        Assert.NotNull(Play.Find("火拳(Clone)"));
        Play.Keys("wait 0.4");
        Assert.False(Play.Player.God);
        Assert.Equal(10, walker.health);
        Play.Keys("wait 3");
        // With SKill[5] set, L seals the walker. A sealed walker holds its exact x for a second,
        // and the seal is gone within 2.5 seconds more.
        Play.Player.SKill[5] = 1;
        Play.Place(walker.gameObject, At.x + 2, At.y);
        Play.Keys("L 0.1");
        Play.Keys("wait 0.5");
        Assert.True(walker.Seal);
        float x = walker.transform.position.x;
        Play.Keys("wait 1");
        Assert.Equal(x, walker.transform.position.x);
        Play.Keys("wait 1.5");
        Assert.False(walker.Seal);
        Play.NoErrors();
    }

    [Fact]
    public void AreaAttackAndJumps()
    {
        Play.NewGame();
        var walker = Walker();
        float health = Play.Player.health;
        // The area attack takes the walker from 30 to 20 and costs the player nothing.
        Play.Player.AoeAttack();
        Assert.Equal(20, walker.health);
        Assert.Equal(health, Play.Player.health);
        float y = At.y, x = At.x;
        // Both jumps return to the starting y within two decimals and carry the player 3.5 to 4
        // units forward. Jump(1) lands within 0.6 seconds.
        Play.Player.RealJump(1);
        Play.Keys("wait 0.26");
        Assert.True(At.y > y + 0.5f);
        Play.Keys("wait 0.5");
        Assert.Equal(y, At.y, 2);
        Assert.InRange(At.x, x + 3.5f, x + 4);
        x = At.x;
        Play.Player.Jump(1);
        Play.Keys("wait 0.6");
        Assert.Equal(y, At.y, 2);
        Assert.InRange(At.x, x + 3.5f, x + 4);
    }
}
