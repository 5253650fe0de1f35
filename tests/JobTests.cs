/*
 * Each test drives the level with Level.Run in 0.05 s frames and checks HUD fills, the game mode,
 * the active scene index and how often lines such as "Sound: PlayerHit" are printed by the stub
 * audio source and Debug.Log. The run lengths are chosen to fall just inside or just outside a
 * window.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// One test for each job that the scripts offer, as the start plays them.
/// </summary>
public class JobTests : LevelTest
{
    [Fact]
    public void HitTakesALifeOnlyOutsideTheInvincibilityWindow()
    {
        // This first hit falls in the spawn window and is ignored. The hit after 1 s lands, and
        // the one right after it does not.
        Player.PlayerHit();
        Level.Run(1f);
        Player.PlayerHit();
        Player.PlayerHit();
        // 0.9 s after the landed hit is still inside the window. Another 0.2 s (1.1 s in all) lets
        // the next hit land.
        Level.Run(0.9f);
        Player.PlayerHit();
        // One life lost out of three gives 2/3.
        Assert.Equal(2f / 3f, Player.healthFill.fillAmount);
        Assert.Equal(1, Count("Sound: PlayerHit"));

        Level.Run(0.2f);
        Player.PlayerHit();
        Assert.Equal(2, Count("Sound: PlayerHit"));
    }

    [Fact]
    public void LosingTheLastLifeKillsThePlayerOnceThoughHitsStillLand()
    {
        for (int i = 0; i < 4; i++)
        {
            // Each wait of 1.1 s clears the window, so all four hits land. The third empties the
            // lives and the fourth finds the player already dead.
            Level.Run(1.1f);
            Player.PlayerHit();
        }
        // Destroy takes effect only at the end of a frame, so a further step is needed before the
        // models read as false.
        Level.Run(Level.step);

        Assert.Equal(4, Count("Sound: PlayerHit"));
        Assert.Equal(GameMode.GMode.Dead, GameMode.instance.mode);
        Assert.False(Player.baseModel);
        Assert.False(Player.particleTrail);
        Assert.Equal(Player.transform, GameObject.Find("DeathParticle(Clone)").transform.parent);
        Assert.Equal(Player.transform, GameObject.Find("DeadModel(Clone)").transform.parent);
        Assert.Equal(1, Count("Sound: PlayerDead"));
    }

    [Fact]
    public void GainLifeAddsOneUpToMaxLives()
    {
        Level.Run(1f);
        Player.PlayerHit();
        // The hit landed after 1 s, so this pickup restores the lost life and the next one logs
        // that lives are already at max.
        Player.GainLife();
        Assert.Equal(0, Count("Already at max lives"));
        Player.GainLife();
        Level.Run(Level.step);

        Assert.Equal(1f, Player.healthFill.fillAmount);
        Assert.Equal(1, Count("Already at max lives"));
    }

    [Fact]
    public void EnergyRefillsOnePointASecondInNormalMode()
    {
        Player.RemoveEnergry();
        Level.Run(2.5f);
        // 2.5 s at one point a second gives 2 whole points out of 10, which is 0.2.
        Assert.Equal(0.2f, Player.energyFill.fillAmount);
        Assert.False(Player.IsMaxEnergy());

        Level.Run(9f);
        Assert.True(Player.IsMaxEnergy());
        Assert.Equal(1, Count("Sound: XmitCharged"));
    }

    [Fact]
    public void HudShowsLivesAndEnergyAgainstTheirMaximums()
    {
        // Three lives against a maximum of 4 gives 0.75, and 10 energy against 20 gives 0.5.
        Player.MaxLives = 4;
        Player.maxEnergy = 20;
        Level.Run(Level.step);

        Assert.Equal(0.75f, Player.healthFill.fillAmount);
        Assert.Equal(0.5f, Player.energyFill.fillAmount);
    }

    [Fact]
    public void FadeInKeepsTimeFrozenUntilTheOverlayIsClear()
    {
        // Starts the engine again so the fade begins at time zero.
        Level.Start();
        Level.Run(0.5f);
        Assert.Equal(0f, Time.timeScale);
        Assert.InRange(Level.loader.imgToFade.color.a, 0.4f, 0.6f);
        Assert.True(Level.loader.imageGameObject.activeSelf);

        // At 0.95 s the overlay is still partly shown; by 1.05 s it is clear and timeScale is back
        // to 1.
        Level.Run(0.45f);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Level.loader.imgToFade.color.a > 0);

        Level.Run(0.1f);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0f, Level.loader.imgToFade.color.a);
    }

    [Fact]
    public void ChangeSceneFadesShowsTheLoadingTextThenLoadsAsync()
    {
        Level.loader.ChangeScene("Level2");
        Level.Run(1.1f);
        // By 1.1 s the fade to black is complete and the loading image alpha ping-pongs with time.
        Assert.Equal(Mathf.PingPong(Time.time, 1), Level.loader.loadingImage.color.a);
        Assert.Equal(1f, Level.loader.imgToFade.color.a);
        Assert.True(Level.loader.loadingTextBox.activeSelf);

        // At 3.9 s the old scene is still active; by 4.2 s Level2 has loaded.
        Level.Run(2.8f);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Level.Run(0.3f);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(1, Count("Scene laid out: Level2"));
    }

    [Fact]
    public void SimpleFadeSceneLoadsTheSceneEvenWhilePaused()
    {
        // With timeScale at 0 the load still happens within 1.1 s, so the fade runs on unscaled
        // time.
        Time.timeScale = 0;
        Level.loader.SimpleFadeScene("Level2");
        Level.Run(1.1f);

        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(1, Count("Scene laid out: Level2"));
    }

    [Fact]
    public void ReloadSceneLaysTheActiveSceneOutAgain()
    {
        PlayerStats before = Level.player;
        Level.loader.ReloadScene();
        Level.Run(1.1f);

        Assert.Equal(2, Count("Scene laid out: Level1"));
        Assert.NotSame(before, Level.player);
    }

    [Fact]
    public void QuitGameEndsTheLoop()
    {
        float time = Time.time;
        Level.loader.QuitGame();
        Level.Run(1f);

        Assert.True(Engine.quit);
        // Run stops before stepping any frame once Engine.quit is set, so time does not move.
        Assert.Equal(time, Time.time);
    }

    [Fact]
    public void DroneFliesAlongXUntilItsLaunchDistanceThenStops()
    {
        GameObject drone = Level.LaunchDrone(6);
        drone.GetComponent<XmitDrone>().SetSpeed(20);
        Level.Run(0.1f);
        // 20 units a second over 0.1 s gives 2 along x.
        Assert.Equal(2f, drone.transform.position.x, 3);
        Assert.False(drone.GetComponent<XmitDrone>().GetReachedPoint());

        Level.Run(0.5f);
        float stoppedAt = drone.transform.position.x;
        Level.Run(0.5f);
        // The drone stops at or just past 6 and then holds still, with the arrival sound played
        // once.
        Assert.True(stoppedAt >= 6);
        Assert.Equal(stoppedAt, drone.transform.position.x);
        Assert.Equal(1, Count("Sound: XmitDroneReachedDestination"));

        drone.GetComponent<XmitDrone>().DestoryDrone();
        Level.Run(Level.step);
        Assert.False(drone);
    }

    [Fact]
    public void ClickOnTheHitboxSpawnsAPointUnderTheHolder()
    {
        GameObject drone = LaunchAndClick(1);

        GameObject point = GameObject.Find("XmitPoint(Clone)");
        // The camera sits on the drone, so the click at (-4, 3) lands 4 units left of the drone
        // and 3 units up.
        Assert.Equal(drone.transform.position.x - 4, point.transform.position.x, 3);
        Assert.Equal(3f, point.transform.position.y);
        Assert.Equal(GameObject.Find("XmitPoints").transform, point.transform.parent);
        Assert.Equal(1, Count("Sound: XmitLocationSelection"));
    }

    [Fact]
    public void WarpMovesThePlayerThroughThePointsAndTheDroneThenCleansUp()
    {
        GameObject drone = LaunchAndClick(3);
        Vector3 dronePosition = drone.transform.position;
        Assert.Equal(1, Count("Sound: XmitComplete"));
        Level.Run(5f);

        // The three points and the drone each give one reached sound, making 4.
        Assert.Equal(4, Count("Sound: XmitLocationReached"));
        Assert.True(Vector3.Distance(Player.transform.position, dronePosition) <= Level.xmitMove.AcceptableCloseDistance);
        Assert.False(drone);
        Assert.Null(GameObject.Find("XmitPoint(Clone)"));
        // Clearing the drone snaps the camera back onto the player at once.
        Assert.Equal(Player.transform.position + Level.moveCamera.offset, Level.moveCamera.transform.position);
        Assert.Equal(GameMode.GMode.Normal, GameMode.instance.mode);
    }
}
