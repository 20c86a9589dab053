using UnityEngine;

/// <summary>A flying enemy</summary>
public class EnemyFly : MonoBehaviour
{
    /// <summary>Starts the death animation</summary>
    public void Death()
    {
        GetComponent<Animator>().SetTrigger("Death");
    }
}
