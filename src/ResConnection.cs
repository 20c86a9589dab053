using UnityEngine;

/// <summary>A tree's or rock's resource: takes health blows, then gives the player count of resource resourse</summary>
public class ResConnection : MonoBehaviour
{
    public int health = 3;
    /// <summary>0 wood, 1 stone, 2 plates, 3 coal, 4 iron</summary>
    public int resourse;
    public int count = 1;

    /// <summary>One blow; the blow that empties it gives the resource and destroys the object</summary>
    public void TakeDamage()
    {
        health--;
        if (health == 0)
        {
            PlayerState.AddResourse(resourse, count);
            Destroy(gameObject);
        }
    }

    public int GetHealth()
    {
        return health;
    }
}
