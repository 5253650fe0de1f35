using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Lays out the level as the start does and plays it past the fade-in; the game's printed lines
/// (its logs and sounds) are kept for the tests to read.
/// </summary>
public abstract class LevelTest
{
    readonly StringWriter output = new StringWriter();

    protected LevelTest()
    {
        Console.SetOut(output);
        Level.Start();
        Level.Run(1.1f);
    }

    protected static PlayerStats Player => Level.player;

    protected int Count(string line)
    {
        return output.ToString().Split('\n').Count(printed => printed.TrimEnd() == line);
    }

    /// <summary>
    /// The player's drone launch, then clicks on the hitbox once the drone has stopped.
    /// </summary>
    protected static GameObject LaunchAndClick(int clicks)
    {
        GameObject drone = Level.LaunchDrone(6);
        Level.Run(0.6f);
        for (int i = 0; i < clicks; i++)
        {
            Engine.Click(new Vector3(-4 + 2 * i, 3 - 3 * (i % 2), 0));
            Level.Run(Level.step);
        }
        return drone;
    }
}
