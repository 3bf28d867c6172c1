/*
 * Checks the scripted scenes on a fresh game: the basketball players, the football boys and their
 * ball, the cars from carSpawn, and the two motorbike riders. Most steps use Play.Until, so
 * timings are upper bounds and not exact frames. Damage is traced from the player's 196.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Basketball, football, traffic, motorbike riders.
public class SetPieceTests
{
    static Vector3 Pos(GameObject o) => o.transform.position;

    [Fact]
    public void BasketballBouncesBetweenPlayersThenASlamHitsThePlayer()
    {
        Play.NewGame();
        var ball = Play.Get<篮球>("篮球");
        // The ball's players come from DataBase.DC.Players. The EnemyBase of each is kept for the
        // God and isstop checks.
        var players = DataBase.DC.Players.Select(p => p.GetComponent<EnemyBase>()).ToList();
        Play.Place(Play.Player.gameObject, 215, -12);
        Play.Keys("wait 0.5");
        Assert.True(ball.iscd);
        Assert.Contains(players, p => !p.God);
        // The ball's playtime count must reach 4 within 8 seconds. Within the next second a player
        // stops and playtime is back at 1, the start of the next cycle.
        Assert.True(Play.Until(() => ball.playtime == 4, 8));
        Assert.True(Play.Until(() => players.Any(p => p.isstop), 1));
        Assert.Equal(1, ball.playtime);
        Play.Keys("wait 1");
        // The slam costs 20: 196 to 176. After that, no player is stopped.
        Assert.Equal(176, Play.Player.health);
        Assert.DoesNotContain(players, p => p.isstop);
        Play.Place(Play.Player.gameObject, 250, -12);
        // After all players are destroyed and the player is away, iscd clears. Coming back to 215
        // no longer sets it.
        foreach (var p in players) Object.Destroy(p.gameObject);
        Assert.True(Play.Until(() => !ball.iscd, 2));
        Play.Place(Play.Player.gameObject, 215, -12);
        Play.Keys("wait 0.5");
        Assert.False(ball.iscd);
        Play.NoErrors();
    }

    [Fact]
    public void FootboysDribbleThenHoverAndTheBallDivesAtThePlayer()
    {
        Play.NewGame(intro: false);
        var boys = Enumerable.Range(1, 4).Select(i => Play.Find("football" + i)).ToList();
        var ball = Play.Get<football>("足球");
        // The distance between the first boy and the ball is recorded before the intro and must
        // differ afterwards.
        float gap = Vector3.Distance(Pos(boys[0]), Pos(ball.gameObject));
        Play.Keys("wait 7.5");
        Assert.NotEqual(gap, Vector3.Distance(Pos(boys[0]), Pos(ball.gameObject)));
        Play.Place(Play.Player.gameObject, 110, -12);
        Play.Keys("wait 1.6");
        Assert.All(boys, b => Assert.True(b.GetComponent<footboy>().isallrepare));
        // Within 1.6 seconds at x 110, every boy is ready. The first one stands near 92.67 with a
        // "八卦脚环(Clone)" under its fourth child.
        Assert.Equal(92.67f, Pos(boys[0]).x, 1);
        Assert.Equal("八卦脚环(Clone)", boys[0].transform.GetChild(3).GetChild(0).name);
        Play.Keys("wait 0.2");
        Assert.True(ball.isallrepare);
        Assert.NotNull(Play.Find("封印(Clone)"));
        Play.Keys("wait 1.5");
        // The ball's dive costs the player 10: 196 to 186.
        Assert.Equal(186, Play.Player.health, 0);
        // One hit on the ball takes the first boy to 0 health, yet the ball stays active. Only
        // destroying every boy sets over.
        ball.GetAttack(1, Play.Player.gameObject);
        Play.Keys("wait 2");
        Assert.Equal(0, boys[0].GetComponent<Base>().health);
        Assert.False(ball.over);
        foreach (var boy in boys) Object.Destroy(boy);
        Play.Keys("wait 0.1");
        Assert.True(ball.over);
    }

    [Fact]
    public void CarsDriveTheirWaypointsAndSpinAwayWhileTheRoadmanStands()
    {
        Play.NewGame(intro: false);
        var spawner = Play.Find("carSpawn").transform;
        Play.Keys("wait 8");
        // Eight seconds in, the ninth child of carSpawn is a car with 8 waypoints. It must tilt
        // within 17 seconds and be destroyed within 3 more.
        var car = spawner.GetChild(8).GetComponent<Car>();
        Assert.Equal(8, car.points.Count);
        Assert.NotNull(car.GetComponent<SpriteRenderer>().sprite);
        Assert.True(Play.Until(() => car.transform.eulerAngles.z != 0, 17));
        Assert.True(Play.Until(() => car == null, 3));
        // With the roadman removed, the newest car must reach its sixth waypoint exactly, without
        // any tilt.
        Object.Destroy(Play.Find("roadman"));
        Play.Keys("wait 7");
        var next = spawner.GetChild(spawner.childCount - 1).GetComponent<Car>();
        Assert.True(Play.Until(() => Pos(next.gameObject) == Pos(next.points[5].gameObject), 18));
        Assert.Equal(0, next.transform.eulerAngles.z);
        Play.NoErrors();
    }

    [Fact]
    public void RidersTeleportChargeAndTheLastDropsTheSword()
    {
        Play.NewGame();
        var riders = new[] { Play.Find("motorbike1"), Play.Find("motorbike2") };
        Play.Place(Play.Player.gameObject, 300, -12);
        // A 传送(Clone) must appear within 3.5 seconds of the player arriving at 300. A rider then
        // comes within 12 units, and a ghost(Clone) exists.
        Assert.True(Play.Until(() => Play.Find("传送(Clone)") != null, 3.5f));
        Assert.Contains(riders, r => System.Math.Abs(Pos(r).x - 300) < 12);
        Assert.NotNull(Play.Find("ghost(Clone)"));
        riders[0].GetComponent<Base>().health = 0;
        Play.Place(riders[0], 302, -12);
        Play.Place(riders[1], 302, -12);
        // A first dead rider at 302 sets flymotor to 1 and drops no sword. The second death resets
        // flymotor to 0 and spawns Sword(Clone).
        Assert.True(Play.Until(() => DataBase.DC.flymotor == 1, 0.1f));
        Assert.Null(Play.Find("Sword(Clone)"));
        riders[1].GetComponent<Base>().health = 0;
        Play.Keys("wait 0.1");
        Assert.Equal(0, DataBase.DC.flymotor);
        Assert.NotNull(Play.Find("Sword(Clone)"));
        Play.NoErrors();
    }
}
