/*
 * These tests check the game flow around the fights. They cover the health bar after damage,
 * pausing, continuing, restarting, quitting, the game over panel after death, and AudioCenter's
 * sounds with their distance-based volume.
 */
using UnityEngine;
using Xunit;

// Health bars, pause, continue, restart, quit, game over; sound.
public class FlowTests
{
    [Fact]
    public void PauseContinueRestartAndQuit()
    {
        Play.NewGame();
        Play.Player.GetAttack(46, null);
        Assert.Equal(0.75f, DataBase.PlayerHealthBar, 2);
        Play.Keys("Escape 0.1");
        Assert.Equal("pause " + DataBase.DC.Gametime, Program.Panel());
        Assert.Equal(0, Time.timeScale);
        int clock = DataBase.DC.Gametime;
        Play.Keys("wait 2");
        // With timeScale at 0, deltaTime is 0, so two paused seconds leave the integer clock
        // unchanged.
        Assert.Equal(clock, DataBase.DC.Gametime);
        Play.Keys("click Continue");
        Assert.Equal("none", Program.Panel());
        Play.Keys("wait 2");
        // After Continue the same two seconds add exactly 2 to Gametime.
        Assert.Equal(clock + 2, DataBase.DC.Gametime);
        var oldCenter = DataBase.DC;
        Play.Keys("click Restart");
        // Restart replaces DataBase.DC with a new instance, resets the health bar to 1, and
        // removes the Player object until the next game begins.
        Assert.NotSame(oldCenter, DataBase.DC);
        Assert.False(DataBase.GameBegin);
        Assert.Null(Play.Find("Player"));
        Assert.Equal(1, DataBase.PlayerHealthBar);
        Play.Keys("wait 7.5");
        Assert.True(Play.Player.animaover);
        Play.Keys("click Escape");
        Assert.True(Engine.Quit);
        Play.NoErrors();
    }

    [Fact]
    public void ThePlayersDeathEndsTheGame()
    {
        Play.NewGame();
        Play.Player.GetAttack(300, null);
        Assert.True(DataBase.Playerdie);
        Play.Keys("wait 0.9");
        Assert.Equal("none", Program.Panel());
        // At 0.9 seconds after death no panel shows yet. The game over panel appears by 1.1
        // seconds.
        Play.Keys("wait 0.2");
        Assert.Equal("game over " + DataBase.DC.Gametime, Program.Panel());
        Assert.Equal(0, Time.timeScale);
        Play.NoErrors();
    }

    [Fact]
    public void SoundsPlayOnThrowAwayObjectsWithVolumeByDistance()
    {
        Play.NewGame();
        var audio = DataBase.AudioCenter;
        Assert.True(audio.isinit);
        Assert.Equal(Level.Sounds.Length, audio.AudioClips.Count);
        var near = audio.PlaySound("拍篮球", Play.Player.transform.position + new Vector3(5, 0, 0));
        var far = audio.PlaySound("拍篮球", Play.Player.transform.position + new Vector3(20, 0, 0));
        var music = audio.PlayBackGround("直升机");
        Assert.Equal(1, near.volume);
        // A sound 5 units away plays at full volume, and one 20 units away at 0.5.
        Assert.Equal(0.5f, far.volume, 3);
        Assert.True(near.isPlaying);
        Assert.Equal("拍篮球", near.clip.name);
        Play.Keys("wait 5.1");
        // After 5.1 seconds the one-shot sound's object has been destroyed, so it compares equal
        // to null.
        Assert.True(near == null);
        Assert.True(music != null && music.isPlaying);
        // An unknown clip name throws KeyNotFoundException instead of returning null.
        Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => audio.PlaySound("none"));
    }
}
