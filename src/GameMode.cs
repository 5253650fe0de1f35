using UnityEngine;

/// <summary>
/// Holds the mode the game is in; other scripts read it through instance in their Start.
/// </summary>
public class GameMode : MonoBehaviour
{
    public static GameMode instance;

    public enum GMode
    {
        Normal,
        Xmit,
        Dead
    }

    public GMode mode = GMode.Normal;

    // Awake runs before any Start, so every script finds the instance
    void Awake()
    {
        instance = this;
    }
}
