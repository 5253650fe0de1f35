/*
 * Builds the level's objects for the stub engine and drives its frames. Start hands the scene list
 * and LayOut to Engine.Start, which calls LayOut for the first scene and again on every scene
 * load, so the static fields are refilled with each load's fresh objects. LaunchDrone makes the
 * calls the player's own launch would make, and Run advances the engine in fixed frames. The
 * example and the tests reach every object through these static fields.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part for the game: lays out the level as its scene would, runs its frames and makes
/// the calls of the game's other objects. The example and the tests share it.
/// </summary>
public static class Level
{
    /// <summary>
    /// The array position is the build index, because the SceneManager stub looks names up by
    /// position: Level1 is 0 and Level2 is 1.
    /// </summary>
    public static readonly string[] scenes = { "Level1", "Level2" };
    /// <summary>
    /// Unscaled seconds per frame, so Run(1.1f) steps 22 frames.
    /// </summary>
    public const float step = 0.05f;

    /// <summary>
    /// LayOut overwrites these on each load, so a reference kept across a reload points at objects
    /// the engine has marked destroyed.
    /// </summary>
    public static PlayerStats player;
    public static XmitMove xmitMove;
    public static MoveCamera moveCamera;
    public static SceneLoader loader;
    public static GameObject dronePrefab;

    public static void Start()
    {
        Engine.Start(scenes, LayOut);
    }

    static void LayOut(string scene)
    {
        Debug.Log("Scene laid out: " + scene);
        // GameMode is added first because AddComponent sends Awake at once, which sets
        // GameMode.instance before any later script's Start reads it.
        new GameObject("GameMode").AddComponent<GameMode>();

        GameObject sound = new GameObject("GameSFXController");
        GameSFXController sfx = sound.AddComponent<GameSFXController>();
        sfx.sfxSource = sound.AddComponent<AudioSource>();
        // The clips carry only names, which the stub audio source prints as "Sound: " plus the
        // name.
        sfx.playerHitSFX = new AudioClip { name = "PlayerHit" };
        sfx.playerDeadSFX = new AudioClip { name = "PlayerDead" };
        sfx.xmitChargedSFX = new AudioClip { name = "XmitCharged" };
        sfx.xmitDroneReachedDestinationSFX = new AudioClip { name = "XmitDroneReachedDestination" };
        sfx.xmitCompleteSFX = new AudioClip { name = "XmitComplete" };
        sfx.xmitLocationReachedSFX = new AudioClip { name = "XmitLocationReached" };
        sfx.xmitLocationSelectionSFX = new AudioClip { name = "XmitLocationSelection" };

        GameObject playerObject = new GameObject("Player");
        player = playerObject.AddComponent<PlayerStats>();
        player.baseModel = new GameObject("BaseModel");
        player.particleTrail = new GameObject("ParticleTrail");
        // Prefab objects are kept outside the scene and get no Awake, Start or Update until they
        // are instantiated.
        player.deathParticle = Engine.Prefab("DeathParticle");
        player.deadModel = Engine.Prefab("DeadModel");
        player.healthFill = new GameObject("HealthFill").AddComponent<Image>();
        player.energyFill = new GameObject("EnergyFill").AddComponent<Image>();
        xmitMove = playerObject.AddComponent<XmitMove>();

        GameObject cam = new GameObject("Main Camera");
        cam.AddComponent<Camera>();
        moveCamera = cam.AddComponent<MoveCamera>();
        moveCamera.player = playerObject;
        xmitMove.cam = cam;

        loader = new GameObject("SceneLoader").AddComponent<SceneLoader>();
        loader.imgToFade = new GameObject("FadeOverlay").AddComponent<Image>();
        // The overlay starts fully opaque, so the scene opens behind a covered screen.
        loader.imgToFade.color = new Color(0, 0, 0, 1);
        loader.animCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
        loader.loadingTextBox = new GameObject("LoadingText");
        loader.loadingTextBox.SetActive(false);
        loader.imageGameObject = new GameObject("LoadingImage");
        loader.imageGameObject.SetActive(false);
        loader.loadingImage = loader.imageGameObject.AddComponent<Image>();

        GameObject hitbox = new GameObject("XmitHitbox");
        // A 100 by 100 box at the origin. A click ray starts at the camera's x and y plus the
        // click offset and runs along +z, so any click within 50 units of the origin hits it and
        // sends OnMouseOver.
        hitbox.AddComponent<BoxCollider>().size = new Vector3(100, 100, 1);
        XmitMovementInputReturn input = hitbox.AddComponent<XmitMovementInputReturn>();
        input.pointPrefab = Engine.Prefab("XmitPoint");
        input.xmitMovementPointHolder = new GameObject("XmitPoints");
        input.xmitMove = xmitMove;

        dronePrefab = Engine.Prefab("XmitDrone");
        // The XmitDrone on the prefab gets no Awake. Instantiate copies it to a live clone, which
        // does.
        dronePrefab.AddComponent<XmitDrone>();
    }

    /// <summary>
    /// The player's drone launch: energy is spent, the game enters Xmit mode and the camera locks on.
    /// </summary>
    public static GameObject LaunchDrone(float distance)
    {
        player.RemoveEnergry();
        GameMode.instance.mode = GameMode.GMode.Xmit;
        Vector3 launchPosition = player.transform.position;
        // The stub's Instantiate ignores the rotation. The clone's Start runs on the next Step,
        // after the two setters below.
        GameObject drone = Object.Instantiate(dronePrefab, launchPosition, Quaternion.identity);
        drone.GetComponent<XmitDrone>().SetLaunchPosition(launchPosition);
        drone.GetComponent<XmitDrone>().SetLaunchDistance(distance);
        xmitMove.SetDrone(drone);
        // The camera follows the drone from its next Update until ClearXmitDrone is called.
        moveCamera.SetXmitDrone(drone);
        return drone;
    }

    public static void Run(float seconds)
    {
        // The frame count is rounded, so 0.3 s gives 6 frames. The loop also stops as soon as
        // Engine.quit is set, which is what ends Run(float.MaxValue).
        for (int frame = 0; frame < System.Math.Round(seconds / step) && !Engine.quit; frame++)
        {
            Engine.Step(step);
        }
    }
}
