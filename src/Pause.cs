using UnityEngine;

/// <summary>Whether the game is paused, as a button or the Inspector sets it</summary>
public class Pause : MonoBehaviour
{
    public bool isPause;

    /// <summary>true while the game is paused</summary>
    public bool GetPause()
    {
        return isPause;
    }
}
