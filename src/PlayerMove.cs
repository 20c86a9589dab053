/*
 * Moves a player or enemy sideways each physics step, turns it by mirroring its scale, jumps from
 * the ground and handles death. Move() sets the direction that FixedUpdate() applies while
 * unpaused and records the facing that PlayerHit reads through isTurnLeft. Awake() picks speed and
 * references by tag, and for enemies by EnemyController.enemyType. Death() runs once, and for
 * enemies may drop a random pickup.
 */
using UnityEngine;

using DG.Tweening;

public class PlayerMove : MonoBehaviour
{
    //Управление

    /// <summary>true - игрок смотрит влево, false - игрок смотрит вправо</summary>
    public bool isTurnLeft;

    private Rigidbody2D _rb;
    /// <summary>
    /// Holds -1, 0 or 1 from Move() and multiplies dPos in FixedUpdate().
    /// </summary>
    private int playerTurn;



    /// <summary>Игрок умер</summary>
    private bool isDeath;

    private BotsSpaun bp;
    private Pause pause;
    private TextMesh textExp;

    public bool isGrounded=true;
    private float jumpPower = 400;   // Сила прыжка 

    private float speed;

    private Vector3 dPos;

    /// <summary>
    /// One unit along x, used to place drops beside a dying enemy.
    /// </summary>
    private readonly Vector3 deltaX = new Vector3(1f, 0, 0);

    //высота верхней части тела чтобы игрок перестал прыгать (может быть немного не точно)
    private float bodyHeight;


    //ANIMATION
    private Animator animator;

    //SOUNDS
    private PlayerSounds ps;

    public PlayerHit ph;


    private EnemyController ec;


    /// <summary>
    /// Players read the second child TextMesh for experience text. Enemy type 0 walks at 0.025 and
    /// can swing, type 2 walks at 0.04, and any other type stands still.
    /// </summary>
    private void Awake()
    {

        if (gameObject.tag == "Player")
        {

            _rb = gameObject.GetComponent<Rigidbody2D>();
            textExp=GetComponentsInChildren<TextMesh>()[1];
            speed = 0.06f;
            dPos = new Vector3(speed, 0, 0);
            ph = GetComponentInChildren<PlayerHit>();
            bodyHeight = transform.localScale.y;
        }
        else
        {
            _rb = gameObject.GetComponent<Rigidbody2D>();
            if (GetComponent<EnemyController>().enemyType == 0)
            {
                speed = 0.025f;
                ph = GetComponentInChildren<PlayerHit>();
            }
            else if (GetComponent<EnemyController>().enemyType == 2)
            {
                speed = 0.04f;
                jumpPower = 400;
            }
            else
            {
                speed = 0;
            }
            dPos = new Vector3(speed, 0, 0);
            ec = GetComponent<EnemyController>();
            bodyHeight = transform.localScale.y;
        }
        

        bp = Camera.main.GetComponent<BotsSpaun>();
        pause = Camera.main.GetComponent<Pause>();
        ps = GetComponent<PlayerSounds>();
        animator = GetComponent<Animator>();

    }
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Moves a fixed distance per physics step, not scaled by time: at 0.06 with a 0.02 s step the
    /// player covers 3 units per second.
    /// </summary>
    private void FixedUpdate()
    {
        if (playerTurn != 0 && !pause.GetPause())
        {
            transform.position += dPos * playerTurn;
        }
    }
    /// <summary>Перемещение игрока</summary>
    /// <param name="i">Число(1,0,-1). 1 - направо,0 - не двигаемся,-1 - налево</param>
    public void Move(int i)
    {
        // A 0 stops movement but keeps the last facing.
        playerTurn = i;

        if (i == 1)
        {
            transform.localScale = new Vector3(1, transform.localScale.y, transform.localScale.z);
            isTurnLeft = false;
        }
        else if (i == -1)
        {
            transform.localScale = new Vector3(-1, transform.localScale.y, transform.localScale.z);
            isTurnLeft = true;
        }

        if (animator != null)
        {
            if (i == 0)
            {
                animator.SetBool("IsMove", false);
            }
            else
            {
                animator.SetBool("IsMove", true);
            }
        }
    }
    /// <summary>Плавный старт прыжка</summary>
    public void StartJump()
    {
        if (animator != null)
        {
            animator.SetTrigger("Jump");
            Jump();
        }
    }
    /// <summary>Прыжок, если игрок стоит на земле</summary>
    public void Jump()
    {
        
        
        // Ground check: a ray down half of bodyHeight plus 0.1, so a y scale of 2 gives 1.1 units;
        // isGrounded is set false either way.
        if (Physics2D.Raycast(transform.position, -Vector2.up, bodyHeight / 2f+0.1f,1024+256+8192).transform != null)
        {
            _rb.AddForce(new Vector2(0, jumpPower));         // Добавляем силу импульса игроку в положительном направлении по оси y
            isGrounded = false;
            if (ps != null)
            {
                ps.PlaySound(0);
            }
        }
        else
        {
            isGrounded = false;
        }
    }
    public void Met()
    {
        ph.Switch();
    }



    public void Death()
    {
        // Makes repeated calls, such as from several hits in one swing, do nothing.
        if (!isDeath)
        {
            isDeath = true;
            if (gameObject.tag == "Player")
            {
                ps.PlaySound(2);
                Camera.main.GetComponent<CameraFolow>().enabled = false;
                animator.SetTrigger("Death");
                AdsWrapper.ShowAds();
                
            }
            else if (gameObject.tag == "Enemy")
            {
                // Integer Random.Range excludes 5, so one death in five drops Food, one in five
                // drops Water, and the rest drop nothing.
                int rand = Random.Range(0, 5);
                if (rand == 0)
                {
                    // The drop lands one unit behind the enemy: when it faces left, the drop goes
                    // to the right.
                    Instantiate(ec.Food, transform.position+deltaX*(isTurnLeft?1:-1),new Quaternion(),ec.Enviropment);
                }
                else if (rand == 1)
                {
                    Instantiate(ec.Water, transform.position + deltaX * (isTurnLeft ? 1 : -1), new Quaternion(), ec.Enviropment);
                }

                animator.SetTrigger("Death");
            }
        }
    }
    /// <summary>
    /// Unlike playerTurn this never returns 0; it reports facing, not motion.
    /// </summary>
    public int GetPlayerTurn()
    {
        if (isTurnLeft)
        {
            return -1;
        }
        return 1;
    }


    /// <summary>[Если игрок] Спавнит объект +i опыта</summary>
    public void ShowExpText(int i)
    {
        if (textExp != null)
        {
            // For i of 10 this shows +10xp 1.5 units above the player, rising 1 unit over 3 s
            // before it is destroyed.
            GameObject go=Instantiate(textExp.gameObject,new Vector3(transform.position.x, transform.position.y +1.5f,transform.position.z),new Quaternion());
            go.GetComponent<MeshRenderer>().enabled = true;
            go.GetComponent<TextMesh>().text = "+"+i.ToString()+"xp";
            if (go.transform.lossyScale.x ==-1)
            {
                
                go.transform.localScale = new Vector3(1,1, 1);
            }
            go.transform.DOMoveY(go.transform.position.y + 1, 3f).OnComplete(() => Destroy(go));
        }
    }

}
