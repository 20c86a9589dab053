using UnityEngine;

/// <summary>Makes an enemy act: a walker goes up to the player and swings its hand at it</summary>
public class EnemyController : MonoBehaviour
{
    /// <summary>0 walks and hits, 1 flies, 2 walks faster</summary>
    public int enemyType;
    public GameObject Food;
    public GameObject Water;
    public Transform Enviropment;
    public Transform player;
    /// <summary>Reach of the hand's ray</summary>
    public float reach = 1f;

    private PlayerMove pm;
    private PlayerHit ph;
    private Pause pause;

    void Start()
    {
        pm = GetComponent<PlayerMove>();
        ph = GetComponentInChildren<PlayerHit>();
        pause = Camera.main.GetComponent<Pause>();
    }

    void Update()
    {
        if (pm == null || pause.GetPause())
        {
            return;
        }
        float dx = player.position.x - transform.position.x;
        int turn = dx < 0 ? -1 : 1;
        if (dx * turn > reach)
        {
            pm.Move(turn);
            return;
        }
        // Within reach it turns to the player, stops and swings.
        if (pm.GetPlayerTurn() != turn)
        {
            pm.Move(turn);
        }
        pm.Move(0);
        if (ph != null)
        {
            ph.Hit();
        }
    }
}
