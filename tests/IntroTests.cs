/*
 * Runs a new game without skipping the opening and checks it at set times. Two seconds in, the
 * camera trails the car by at most half a unit and there is no player yet. By 4.6 seconds the
 * player exists and BeginAnimal is gone. Control then comes in two steps: animaover turns true,
 * after which holding D walks 7 units per second.
 */
using UnityEngine;
using Xunit;

public class IntroTests
{
    [Fact]
    public void CarDrivesInDropsThePlayerAndHandsOverControl()
    {
        Play.NewGame(intro: false);
        Play.Keys("wait 2");
        float carX = Play.Find("汽车").transform.position.x;
        Assert.True(carX > -20);
        // The camera sits at the car's x or up to 0.5 behind it.
        Assert.InRange(Camera.main.transform.position.x, carX - 0.5f, carX);
        Assert.Null(Play.Find("Player"));
        Play.Keys("wait 2.6");
        Assert.NotNull(Play.Find("Player"));
        Assert.Null(Play.Find("BeginAnimal"));
        Play.Keys("wait 0.4");
        Assert.Equal(196, Play.Player.health);
        Assert.False(Play.Player.animaover);
        Play.Keys("D 1");
        float x = Play.Player.transform.position.x;
        Play.Keys("wait 2");
        Assert.True(Play.Player.animaover);
        Play.Keys("D 1");
        Assert.Equal(x + 7, Play.Player.transform.position.x, 1);
        Assert.InRange(Camera.main.transform.position.x, x + 6.8f, x + 7);
        // The clock reads 10 after 9 seconds of waits and held keys.
        Assert.Equal(10, DataBase.DC.Gametime);
        Play.NoErrors();
    }
}
