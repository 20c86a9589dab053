using UnityEngine;

/// <summary>Digs ground blocks with the pickaxe, a blow a swing</summary>
public class PlayerDig : MonoBehaviour
{
    /// <summary>Blows a block takes before it gives way</summary>
    public int blockHealth = 3;

    private Transform block;
    private int blows;
    private bool isStruck;

    /// <summary>The pickaxe struck the ground block, found on layers mask, x to the side; it becomes the block being dug</summary>
    public void TakeDamage(float x, int mask, Transform block)
    {
        isStruck = true;
        SetBlock(block);
    }

    /// <summary>One blow on the block struck, or, in a dig where none was, on the block under the player</summary>
    public void Damaged()
    {
        if (!isStruck)
        {
            SetBlock(Physics2D.Raycast(transform.position, -Vector2.up, transform.localScale.y / 2f + 0.1f, 256).transform);
        }
        isStruck = false;
        if (block == null)
        {
            return;
        }
        blows++;
        if (blows >= blockHealth)
        {
            Destroy(block.gameObject);
            block = null;
            GetComponentInChildren<PlayerHit>().ChangeInstrumentToStart();
        }
    }

    private void SetBlock(Transform t)
    {
        if (t != block)
        {
            block = t;
            blows = 0;
        }
    }
}
