using UnityEngine;

/// <summary>A character's sounds: 0 jump, 1 hit, 2 death, 3 tree, 4 rock, 7 miss</summary>
public class PlayerSounds : MonoBehaviour
{
    public AudioClip[] clips;

    /// <summary>Plays clip i through the AudioSource on this object</summary>
    public void PlaySound(int i)
    {
        GetComponent<AudioSource>().PlayOneShot(clips[i]);
    }
}
