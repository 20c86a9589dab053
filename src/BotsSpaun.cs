using UnityEngine;

/// <summary>Keeps the count of live enemies</summary>
public class BotsSpaun : MonoBehaviour
{
    public int enemyCount;

    /// <summary>Takes one enemy off the count</summary>
    public void RemoveEnemy()
    {
        enemyCount--;
    }
}
