/*
 * Plays through the level in order, alternating actions with Run and printing a Status line, so
 * each effect shows beside the printed sounds. Each section relies on state left by the one
 * before, such as energy spent by the launch or lives already lost.
 */
using System;
using UnityEngine;

// Plays the level as a player would, printing what the game does, until QuitGame runs.
Level.Start();

Console.WriteLine("-- Fade in: time stays frozen until the overlay is clear");
// After 0.5 s the fade is halfway with timeScale still 0. After a further 0.6 s the overlay is
// clear and time runs.
Level.Run(0.5f);
Status();
Level.Run(0.6f);
Status();

Console.WriteLine("-- An enemy hits the player: not while invincible after spawning, then once, then not again at once");
Level.player.PlayerHit();
// 1.1 s clears the spawn window, so the next hit lands and the one right after it falls inside the
// new window.
Level.Run(1.1f);
Level.player.PlayerHit();
Level.player.PlayerHit();
Level.Run(Level.step);
Status();

Console.WriteLine("-- Three life pickups");
// One life was lost, so only the first pickup adds a life and the other two report that lives are
// already at max.
Level.player.GainLife();
Level.player.GainLife();
Level.player.GainLife();
Level.Run(Level.step);
Status();

Console.WriteLine("-- The player launches the drone");
Level.LaunchDrone(6);
Level.Run(0.3f);
Status();
Level.Run(0.5f);
Status();

Console.WriteLine("-- Three points picked on the hitbox, then a fourth click that is ignored");
// Click positions are world offsets from the camera, which is following the drone at this point.
foreach (Vector3 click in new[] { new Vector3(-4, 3, 0), new Vector3(-2, -3, 0), new Vector3(0, 3, 0), new Vector3(2, 0, 0) })
{
    Engine.Click(click);
    Level.Run(Level.step);
}

Console.WriteLine("-- The warp: a hang delay, then the player moves through the points and the drone");
for (int i = 0; i < 8; i++)
{
    Level.Run(0.5f);
    Status();
}

Console.WriteLine("-- Back in Normal mode, energy refills");
// The energy test shows an empty bar needs 10 s at one point a second, so 11 s is enough to fill
// it.
Level.Run(11f);
Status();
Console.WriteLine("IsMaxEnergy: " + Level.player.IsMaxEnergy());

Console.WriteLine("-- Four more hits: the player dies once, and the last hit still lands");
for (int i = 0; i < 4; i++)
{
    Level.player.PlayerHit();
    Level.Run(1.1f);
}
Status();
// The bool casts use the stub's implicit operator, which is false once an object is destroyed.
Console.WriteLine("Base model left: " + (bool)Level.player.baseModel + ", dead model spawned: " + (bool)GameObject.Find("DeadModel(Clone)"));

Console.WriteLine("-- The retry button reloads the scene");
Level.loader.ReloadScene();
Level.Run(2.3f);
Status();

Console.WriteLine("-- A door fades to Level2");
Level.loader.SimpleFadeScene("Level2");
Level.Run(2.3f);
Status();

Console.WriteLine("-- The menu button changes the scene with a loading screen");
Level.loader.ChangeScene("Level1");
Level.Run(1.5f);
Console.WriteLine("Loading text shown: " + GameObject.Find("LoadingText").activeSelf + ", loading image alpha " + Level.loader.loadingImage.color.a.ToString("F2"));
Level.Run(3.3f);
Status();

Console.WriteLine("-- The quit button");
Level.loader.QuitGame();
Level.Run(float.MaxValue);
Console.WriteLine("Application quit; the loop ended.");

static void Status()
{
    PlayerStats player = Level.player;
    // Lives and energy are recovered from the HUD fills times their maximums and rounded by the :0
    // format.
    Console.WriteLine($"t={Time.time:F2} timeScale={Time.timeScale} overlay={Level.loader.imgToFade.color.a:F2}"
        + $" lives={player.healthFill.fillAmount * player.MaxLives:0} energy={player.energyFill.fillAmount * player.maxEnergy:0}"
        + $" mode={GameMode.instance.mode} player={player.transform.position} camera={Level.moveCamera.transform.position}");
}
