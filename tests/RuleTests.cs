/*
 * Checks game rules on the level that LevelTest lays out. Each test changes the game mode, clicks
 * and runs time, then asserts on player state or on how often a printed line appeared.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules and branches that the jobs rest on.
/// </summary>
public class RuleTests : LevelTest
{
    [Fact]
    public void NoEnergyRefillOutsideNormalMode()
    {
        // With energy removed and the mode set to Dead, three seconds of play must leave the fill
        // at zero.
        Player.RemoveEnergry();
        GameMode.instance.mode = GameMode.GMode.Dead;
        Level.Run(3f);

        Assert.Equal(0f, Player.energyFill.fillAmount);
    }

    [Fact]
    public void ClicksAreIgnoredOutsideXmitWhileTheDroneFliesAndAfterThreePoints()
    {
        Level.LaunchDrone(6);
        // This click lands while the drone still flies; the 0.6 seconds after it let the drone
        // stop before the mode becomes Dead.
        Engine.Click(new Vector3());
        Level.Run(Level.step);
        Level.Run(0.6f);
        GameMode.instance.mode = GameMode.GMode.Dead;
        Engine.Click(new Vector3());
        Level.Run(Level.step);
        Assert.Equal(0, Count("Sound: XmitLocationSelection"));

        GameMode.instance.mode = GameMode.GMode.Xmit;
        // Four clicks at distinct points, but only three may play the selection sound.
        for (int i = 0; i < 4; i++)
        {
            Engine.Click(new Vector3(i, 0, 0));
            Level.Run(Level.step);
        }
        Assert.Equal(3, Count("Sound: XmitLocationSelection"));
    }

    [Fact]
    public void AfterAWarpTheNextSequenceWaitsAFullHangDelay()
    {
        LaunchAndClick(3);
        Level.Run(5f);
        Vector3 start = Player.transform.position;

        LaunchAndClick(3);
        // The player must not move for 2.4 seconds after the last click, but must have moved by
        // 2.6.
        Level.Run(2.4f);
        Assert.Equal(start, Player.transform.position);
        Level.Run(0.2f);
        Assert.NotEqual(start, Player.transform.position);
    }

    [Fact]
    public void APlayerWhoDiesDuringAWarpStaysDead()
    {
        LaunchAndClick(3);
        // Dead is set right after the three clicks, so the warp finishes once and must not restore
        // the mode.
        GameMode.instance.mode = GameMode.GMode.Dead;
        Level.Run(5f);

        Assert.Equal(1, Count("Xmit Move Action Complete"));
        Assert.Equal(GameMode.GMode.Dead, GameMode.instance.mode);
    }
}
