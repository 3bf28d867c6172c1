/*
 * Checks each street enemy on a fresh game. The walker dresses, moves, turns at MapCenter.Right
 * and stops when sealed. The minimoss lines up, casts and stops when the player flies. The jumper
 * sends a wave. The spinning man is God until SKill[1]. The roadman reflects hits. The sand
 * sculpture crumbles and the beach man rebuilds it. Pos only shortens position reads.
 */
using UnityEngine;
using Xunit;

// The street enemies.
public class StreetTests
{
    static Vector3 Pos(GameObject o) => o.transform.position;

    [Fact]
    public void WalkerDressesWalksTurnsAtTheEdgeAndStandsWhenSealed()
    {
        Play.NewGame();
        var walker = Play.Get<EnemyBase>("walker");
        // Both of the walker's first two children must have a sprite.
        Assert.NotNull(walker.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite);
        Assert.NotNull(walker.transform.GetChild(1).GetComponent<SpriteRenderer>().sprite);
        Play.Place(walker.gameObject, 10, -12);
        walker.Direction = new Vector3(1, 0, 0);
        Play.Keys("wait 1");
        // Heading right at 3 units per second takes the walker from x 10 to 13 in one second.
        Assert.Equal(13, Pos(walker.gameObject).x, 1);
        Play.Place(walker.gameObject, DataBase.MapCenter.Right + 1, -12);
        Play.Keys("wait 0.1");
        // Placed one unit past the right edge, the walker flips its Direction to -1 within 0.1
        // seconds.
        Assert.Equal(-1, walker.Direction.x);
        walker.Seal = true;
        float x = Pos(walker.gameObject).x;
        Play.Keys("wait 1");
        Assert.Equal(x, Pos(walker.gameObject).x);
        // Detaching the second child and then cloning the walker must raise no script error.
        walker.transform.GetChild(1).parent = null;
        Object.Instantiate(walker.gameObject);
        Play.Keys("wait 0.1");
        Play.NoErrors();
    }

    [Fact]
    public void MinimossLinesUpAndCastsTheFirePunch()
    {
        Play.NewGame();
        var moss = Play.Find("minimoss");
        Play.Place(Play.Player.gameObject, 50, -12);
        Play.Place(moss, 58, -14);
        Play.Keys("wait 0.5");
        // From x 58, the minimoss turns to face the player at 50 and rises above -13.5 toward the
        // player's -12. Within 1.5 seconds more, its cast costs the player at least 10.
        Assert.Equal(-1, moss.GetComponent<Base>().Direction.x);
        Assert.True(Pos(moss).y > -13.5f);
        Play.Keys("wait 1.5");
        Assert.True(Play.Player.health <= 186);
        // While the player flies, the minimoss holds its exact position.
        Play.Player.FlyState = true;
        Play.Keys("wait 2");
        Vector3 at = Pos(moss);
        Play.Keys("wait 1");
        Assert.Equal(at, Pos(moss));
        Play.NoErrors();
    }

    [Fact]
    public void JumperSendsAWaveAtEachTakeOff()
    {
        Play.NewGame();
        var jumper = Play.Get<EnemyBase>("jumper");
        var walker = Play.Get<EnemyBase>("walker");
        Play.Place(Play.Player.gameObject, 72, -12);
        Play.Place(walker.gameObject, 77, -12);
        Play.Keys("wait 0.1");
        // Within 0.1 seconds the jumper is airborne. Its wave costs the player 20, 196 to 176, and
        // leaves the walker at 77 with its 30.
        Assert.True(jumper.Sky);
        Assert.Equal(176, Play.Player.health);
        Assert.Equal(30, walker.health);
        Play.NoErrors();
    }

    [Fact]
    public void SpinningManTurnsHitsAndIsGodUntilTheFireSkill()
    {
        Play.NewGame();
        var man = Play.Get<EnemyBase>("spinning man");
        Play.Keys("wait 0.1");
        // The spinning man starts as God with the spinner turned. Standing on him costs health
        // within 0.05 seconds.
        Assert.True(man.God);
        Assert.NotEqual(0, Play.Find("spinner").transform.eulerAngles.z);
        Play.Place(Play.Player.gameObject, Pos(man.gameObject).x, Pos(man.gameObject).y);
        Play.Keys("wait 0.05");
        Assert.True(Play.Player.health < 196);
        // Giving the player SKill[1] is enough to clear the spinning man's God within 0.2 seconds.
        Play.Player.SKill[1] = 1;
        Play.Keys("wait 0.2");
        Assert.False(man.God);
    }

    [Fact]
    public void RoadmanHoversReflectsHitsAndFallsDead()
    {
        Play.NewGame();
        var rider = Play.Get<Roadman>("roadman");
        Play.Find("足球").SetActive(false);
        float y = Pos(rider.gameObject).y;
        Play.Keys("wait 0.5");
        Assert.NotEqual(y, Pos(rider.gameObject).y);
        // The roadman hovers, so its y changes within half a second. A 3-point hit costs both
        // sides 3: the roadman goes from 30 to 27 and the player from 196 to 193.
        rider.GetAttack(3, Play.Player.gameObject);
        Assert.Equal(27, rider.health);
        Assert.Equal(193, Play.Player.health);
        Play.Keys("wait 0.5");
        Play.Place(Play.Player.gameObject, Pos(rider.gameObject).x, Pos(rider.gameObject).y);
        // Overlapping the roadman for 3.2 seconds costs 10 more, leaving 183.
        Play.Keys("wait 3.2");
        Assert.Equal(183, Play.Player.health);
        // A 30-point hit kills it: within two seconds it is deactivated and SKill[12] is 1.
        rider.GetAttack(30, Play.Player.gameObject);
        Play.Keys("wait 2");
        Assert.False(rider.gameObject.activeSelf);
        Assert.Equal(1, Play.Player.SKill[12]);
        Play.NoErrors();
    }

    [Fact]
    public void SculptureCrumblesAndTheBeachManRebuildsIt()
    {
        Play.NewGame();
        var sand = Play.Find("沙雕");
        var man = Play.Get<EnemyBase>("beach man");
        // A player one unit from the 沙雕 sculpture destroys it within half a second.
        Play.Place(Play.Player.gameObject, Pos(sand).x + 1, Pos(sand).y);
        Play.Keys("wait 0.5");
        Assert.True(sand == null);
        Play.Place(Play.Player.gameObject, 120, -12);
        Play.Keys("wait 0.5");
        // At x 120, the beach man turns immune and angry and starts a rebuild with backrun set.
        Assert.True(man.ImmuneGetattack);
        Assert.Equal("angry", Play.State(man.gameObject));
        var rebuilt = man.GetComponent<BeachManBrain>().SandBiuld;
        Assert.True(rebuilt.GetComponent<沙雕>().backrun);
        // He reaches y -10 in 2.5 seconds. After 1.5 more he sits, is no longer immune and the
        // rebuilt sculpture still exists.
        Play.Keys("wait 2.5");
        Assert.Equal(-10, Pos(man.gameObject).y, 1);
        Play.Keys("wait 1.5");
        Assert.Equal("sit", Play.State(man.gameObject));
        Assert.False(man.ImmuneGetattack);
        Assert.True(rebuilt != null);
        Play.NoErrors();
    }
}
