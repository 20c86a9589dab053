using UnityEngine;

/// <summary>Changes the player's tool</summary>
public class ChangeInstrument : MonoBehaviour
{
    /// <summary>Sets the tool: 0 fist, 1 sword, 2 pickaxe</summary>
    public void Change(int i)
    {
        PlayerState.SetInstrument(i);
    }
}
