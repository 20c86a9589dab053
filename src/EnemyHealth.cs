/*
 * Keeps an enemy's hit points, starting at 10, which callers change with AddHealth and read with
 * GetHealth.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;


public class EnemyHealth : MonoBehaviour {
    public Collider2D col;
    public Tweener twen;
    public Rigidbody2D rb;

    public int health = 10;

    // Use this for initialization
    void Start () {
        rb = GetComponent<Rigidbody2D>();
    }

    public void AddHealth(int i)
    {
        // A negative argument lowers health, and no bound is applied.
        health += i;
    }

    public int GetHealth()
    {
        return health;
    }

}
