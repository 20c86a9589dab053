/*
 * Builds the game's scene in code, wires each object's components and fields, and runs its frames
 * at a fixed 60 a second. The constructor empties the shared static Engine scene first, so making
 * a second GameScene drops every object of the one before. Objects are made in an order the wiring
 * needs: the camera with Pause before any EnemyController starts, and food, water, environment and
 * player before AddController reads them. The constructor ends with one frame so every script gets
 * its Awake and Start before callers step or read the scene. The public fields let Program drive
 * and print the scene.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>Builds the scene as the Unity scene would, sets what the Inspector would, and runs its frames.</summary>
public class GameScene
{
    /// <summary>Frames a second of game time</summary>
    public const int Fps = 60;

    public GameObject camera;
    public GameObject player;
    public GameObject hand;
    public GameObject enemy;
    public GameObject fastEnemy;
    public GameObject flyer;
    public GameObject tree;
    public GameObject rock;
    public GameObject food;
    public GameObject water;
    public GameObject environment;
    /// <summary>
    /// Filled once at the end of the constructor in the order walker, fast walker, flyer; Program
    /// prints the enemies in this order.
    /// </summary>
    public readonly List<GameObject> enemies = new List<GameObject>();

    /// <summary>
    /// One name for each index that PlayerSounds plays, so a played sound prints a readable name;
    /// the array length, eight, sets how many clips each character gets.
    /// </summary>
    private static readonly string[] clipNames = { "jump", "hit", "death", "tree", "rock", "clip 5", "clip 6", "miss" };

    /// <summary>Clears the scene, builds it anew and runs its first frame.</summary>
    public GameScene()
    {
        Engine.Clear();
        // The MainCamera tag is what Camera.main looks for, and EnemyController's Start reads
        // Pause through Camera.main, so this object must carry both the tag and Pause.
        camera = Make("Main Camera", "MainCamera", 0, 0, 0, null);
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<Pause>();
        // Starts at 3, one for each enemy made below; Print shows this count beside the enemies.
        camera.AddComponent<BotsSpaun>().enemyCount = 3;
        CameraFolow follow = camera.AddComponent<CameraFolow>();
        // Two rows of ground at y -1 and -2, x from -10 to 20: 31 blocks a row, 62 in all, each on
        // layer 8, which is the bit 256 that PlayerDig's downward ray looks for.
        for (int row = 1; row <= 2; row++)
        {
            for (int x = -10; x <= 20; x++)
            {
                Make("Ground", "Untagged", 8, x, -row, null).AddComponent<BoxCollider2D>();
            }
        }

        player = Make("Player", "Player", 2, 0, 0, null);
        // CameraFolow reads target every Update without a null check, so it is set before the
        // first frame.
        follow.target = player.transform;
        player.AddComponent<BoxCollider2D>();
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        AddSounds(player);
        player.AddComponent<PlayerMove>();
        player.AddComponent<PlayerState>();
        player.AddComponent<PlayerDig>();
        // Made with the player as parent, so its local x 0.3 stays 0.3 to the right of wherever
        // the player moves.
        hand = Make("PlayerHand", "Untagged", 0, 0.3f, 0, player.transform);
        hand.AddComponent<PlayerHit>().selectInstr = hand.AddComponent<SelectInstrument>();
        hand.AddComponent<ChangeInstrument>();
        // The Hit trigger schedules HitFromAnimator 0.3 s later: at 60 frames a second that is the
        // 18th frame after the swing; the enemy hand below waits 0.6 s, 36 frames.
        hand.AddComponent<Animator>().SetClipEvent("Hit", "HitFromAnimator", 0.3f);
        // Two texts one unit above the player, with their renderer off; Print lists a text only
        // once its renderer is turned on.
        AddHiddenText(player, "-1");
        AddHiddenText(player, "xp");

        // Food and Water sit far below the ground at y -50 and are only handed to each
        // EnemyController; Environment is the parent whose children Print lists as drops.
        food = Make("Food", "Untagged", 0, 0, -50, null);
        water = Make("Water", "Untagged", 0, 0, -50, null);
        environment = Make("Environment", "Untagged", 0, 0, 0, null);

        enemy = MakeWalker("Enemy", 0, 7);
        // Only this first walker gets a hand, so the fast walker's EnemyController finds no
        // PlayerHit and never swings.
        GameObject enemyHand = Make("EnemyHand", "Untagged", 0, 0.3f, 0, enemy.transform);
        enemyHand.AddComponent<PlayerHit>();
        enemyHand.AddComponent<Animator>().SetClipEvent("Hit", "HitFromAnimator", 0.6f);
        fastEnemy = MakeWalker("EnemyFast", 2, 12);
        // The flyer gets no PlayerMove, so its EnemyController returns at the top of each Update;
        // it is kinematic with no gravity, so it holds its height.
        flyer = Make("EnemyFly", "Enemy", 10, 3, 1.2f, null);
        flyer.AddComponent<BoxCollider2D>();
        Rigidbody2D flyerBody = flyer.AddComponent<Rigidbody2D>();
        flyerBody.isKinematic = true;
        flyerBody.gravityScale = 0;
        flyer.AddComponent<Animator>();
        flyer.AddComponent<EnemyHealth>();
        AddController(flyer, 1);
        flyer.AddComponent<EnemyFly>();
        enemies.AddRange(new[] { enemy, fastEnemy, flyer });

        tree = Make("Tree", "Tree", 11, -3, 0.5f, null);
        // The tree's collider is 1 by 2 and it yields resource 0; the rock below yields resource
        // 1.
        tree.AddComponent<BoxCollider2D>().size = new Vector2(1, 2);
        tree.AddComponent<ResConnection>().resourse = 0;
        rock = Make("Rock", "Rock", 12, -6, 0, null);
        rock.AddComponent<BoxCollider2D>();
        rock.AddComponent<ResConnection>().resourse = 1;
        Step();
    }

    /// <summary>Runs one frame.</summary>
    public void Step()
    {
        Engine.Frame(1f / Fps);
    }

    /// <summary>Runs the frames of that many seconds.</summary>
    public void Run(float seconds)
    {
        // Rounds to whole frames: 2.5 s gives 150 steps, 0.01 s gives round(0.6) = 1 step, and 0
        // gives none.
        for (int i = 0; i < (int)System.Math.Round(seconds * Fps); i++)
        {
            Step();
        }
    }

    /// <summary>
    /// The parent is set before localPosition, so x and y are relative to the parent, or world
    /// coordinates when parent is null.
    /// </summary>
    private static GameObject Make(string name, string tag, int layer, float x, float y, Transform parent)
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        go.layer = layer;
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// Walkers reuse PlayerMove for their motion, as the player does; this must run after food,
    /// water, environment and player exist, as AddController reads them.
    /// </summary>
    private GameObject MakeWalker(string name, int type, float x)
    {
        GameObject go = Make(name, "Enemy", 10, x, 0, null);
        go.AddComponent<BoxCollider2D>();
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<Animator>();
        AddSounds(go);
        go.AddComponent<EnemyHealth>();
        AddController(go, type);
        go.AddComponent<PlayerMove>();
        return go;
    }

    private void AddController(GameObject go, int type)
    {
        EnemyController ec = go.AddComponent<EnemyController>();
        ec.enemyType = type;
        ec.Food = food;
        ec.Water = water;
        ec.Enviropment = environment.transform;
        ec.player = player.transform;
    }

    /// <summary>An AudioSource and PlayerSounds with eight blank clips that have names.</summary>
    private static void AddSounds(GameObject go)
    {
        // PlaySound looks the AudioSource up on its own object, so it is added to the same object
        // as PlayerSounds.
        go.AddComponent<AudioSource>();
        AudioClip[] clips = new AudioClip[clipNames.Length];
        for (int i = 0; i < clips.Length; i++)
        {
            clips[i] = new AudioClip { name = clipNames[i] };
        }
        go.AddComponent<PlayerSounds>().clips = clips;
    }

    private static void AddHiddenText(GameObject parent, string text)
    {
        // Placed one unit above the parent and kept as its child, so the text follows the parent.
        GameObject go = Make("Text", "Untagged", 0, 0, 1, parent.transform);
        go.AddComponent<TextMesh>().text = text;
        go.AddComponent<MeshRenderer>().enabled = false;
    }
}
