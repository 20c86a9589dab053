/*
 * Runs melee swings for both the player and enemies, and picks its role by whether the object's
 * name starts with Player or Enemy. Hit() fires the animator's Hit trigger, and the animation then
 * calls HitFromAnimator(). That method acts only once the Update() cooldown has set isCanHit, then
 * casts rays and passes each result to Damaged(). Damaged() lowers enemy, player or resource
 * health depending on what was struck, grants experience and plays sounds. Dig() and
 * ChangeInstrumentToStart() switch to instrument 2 for one swing and back again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

//DG.Tweening  подключена библиотека
using DG.Tweening;

public class PlayerHit : MonoBehaviour
{


    /// <summary>
    /// Set when a swing's animation is triggered and cleared when HitFromAnimator() resolves it;
    /// while set, Hit() and Dig() do nothing.
    /// </summary>
    private bool isHit;
    /// <summary>Скорость удара</summary>
    private float hitSpeed;

    /// <summary>
    /// Set by StartHit() and cleared by StopHit(); while set, Update() calls Hit() every frame, so
    /// swings repeat as fast as the animation and cooldown allow.
    /// </summary>
    private bool isPlayerNeedHit;

    /// <summary>Скрипт игрока</summary>
    private PlayerMove pm;
    /// <summary>Скрипт инструментов</summary>
    private ChangeInstrument ci;
    public SelectInstrument selectInstr;

    /// <summary>Скрипт копателя</summary>
    private PlayerDig pd;
    //звук

    private PlayerSounds ps;

    //ANIMATION
    private Animator animator;

    /// <summary>меш для проверки добавления текста хп</summary>
    public MeshRenderer mesh;
    //true - надо переключить инструмент до следующего удара, 

    private bool isNeedChangeInstrument = false;
    /// <summary>инструмент, на который поменяется игрок</summary>
    private int instrNumb=0;


    /// <summary>
    /// Reset at the start of each player swing and set by Damaged() when it plays a hit sound, so
    /// the plain swing sound plays only if nothing struck made a sound.
    /// </summary>
    private bool isSoundPlayed = false;
    private float timer;
    /// <summary>
    /// Becomes true once timer passes hitSpeed and stays true until a swing uses it; for the
    /// player's 0.2 s that allows about five damaging swings per second.
    /// </summary>
    bool isCanHit;
    // Use this for initialization
    void Start()
    {

        // Enemies swing every 0.5 s and players every 0.2 s; only players fetch the instrument,
        // dig and mesh components, which the player-only paths below use.
        if (gameObject.name.Substring(0, 5) == "Enemy")
        {

            hitSpeed = 0.5f;
            pm = GetComponentInParent<PlayerMove>();
        }
        if (gameObject.name.Substring(0, 6) == "Player")
        {

            hitSpeed = 0.2f;
            pm = GetComponentInParent<PlayerMove>();
            ci = GetComponent<ChangeInstrument>();
            pd = GetComponentInParent<PlayerDig>();
            mesh=GetComponentInChildren<MeshRenderer>();
        }
        ps = GetComponentInParent<PlayerSounds>();
        animator = GetComponentInParent<Animator>();


    }

    // Update is called once per frame
    void Update()
    {

        if (isPlayerNeedHit)
        {

            Hit();
        }
        timer += Time.deltaTime;
        // Example: with hitSpeed 0.5 and 0.016 s frames, timer reaches 0.512 after 32 frames, sets
        // isCanHit and wraps to 0, dropping the 0.012 overshoot.
        if (timer > hitSpeed)
        {
            isCanHit = true;
            timer = 0;
        }
    }

    /// <summary>Удар по юниту</summary>
    public void Hit()
    {
        if (!isHit)
        {
            isHit = true;
            animator.SetTrigger("Hit");
        }
    }

    /// <summary>Удар срабатывает из Аниматора</summary>
    public void HitFromAnimator()
    {
        // If the cooldown has not elapsed, nothing happens and isHit stays true, so no new swing
        // starts until a later animator call finds isCanHit set.
        if (isHit && isCanHit)
        {
            isCanHit = false;
            if (gameObject.name.Substring(0, 6) == "Player")
            {
                isSoundPlayed = false;
                int instr = PlayerState.GetInstrument();
                int mask = 1;
                RaycastHit2D[] hit = new RaycastHit2D[4];
                // Each instrument 0, 1 and 2 selects its own layer mask; any other value keeps
                // mask 1.
                if (instr == 0)
                {
                    mask = 1024;

                }
                else if (instr == 1)
                {
                    mask = 3072;

                }
                else if (instr == 2)
                {
                    mask = 5120;

                }
                // Four rays share one origin just below the transform: forward 1 unit, forward-up
                // 1.3, forward-down 1.3 and straight up 1, with forward taken from pm.isTurnLeft.
                hit[0] = Physics2D.Raycast(transform.position.SetY(transform.position.y - 0.1f), Vector2.right * (pm.isTurnLeft ? -1 : 1), 1f, mask);
                hit[1] = Physics2D.Raycast(transform.position.SetY(transform.position.y - 0.1f), Vector2.right * (pm.isTurnLeft ? -1 : 1) + Vector2.up, 1.3f, mask);
                hit[2] = Physics2D.Raycast(transform.position.SetY(transform.position.y - 0.1f), Vector2.right * (pm.isTurnLeft ? -1 : 1) - Vector2.up, 1.3f, mask);
                hit[3] = Physics2D.Raycast(transform.position.SetY(transform.position.y - 0.1f), Vector2.up, 1f, mask);
                Damaged(hit[0]);
                // A collider already struck by an earlier ray is skipped, so one swing does not
                // hit it twice.
                for (int i = 1; i < hit.Length; i++)
                {
                    if (hit[i].transform != null && System.Array.FindIndex(hit, 0, i, h => hit[i].transform.Equals(h.transform)) >= 0)
                    {
                        continue;
                    }
                    Damaged(hit[i]);
                }
                bool isDug = false;
                // Set by Dig(): this swing also digs through pd, and the extra pickaxe ray below
                // is then skipped.
                if (isNeedChangeInstrument)
                {
                    pd.Damaged();
                    isDug = true;
                }
                else
                {
                    if (!isSoundPlayed)
                    {

                        ps.PlaySound(7);
                    }

                }

                // With the pickaxe, an extra forward ray from the unshifted position passes the
                // horizontal distance to its hit point to pd.TakeDamage(); a hit 0.6 to the left
                // gives -0.6.
                if (instr == 2)
                {
                    mask = 256;
                    hit[0] = Physics2D.Raycast(transform.position, Vector2.right * (pm.isTurnLeft ? -1 : 1), 1f, mask);
                    if (hit[0].transform != null && !isDug)
                    {
                        pd.TakeDamage(hit[0].point.x - transform.position.x, mask, hit[0].transform);
                        pd.Damaged();
                    }
                }


            }
            else if (gameObject.name.Substring(0, 5) == "Enemy")
            {
                RaycastHit2D hit = Physics2D.Raycast(transform.position, Vector2.right * (pm.isTurnLeft ? -1 : 1), 1f, 4);
                if (hit.transform != null)
                {
                    Damaged(hit);
                }
            }

            isHit = false;
        }
    }

    public void Switch()
    {


    }

    public void Hit(RaycastHit2D hit)
    {
        if (gameObject.name.Substring(0, 6) == "Player")
        {
        }
        else if (gameObject.name.Substring(0, 5) == "Enemy")
        {
        }

    }

    /// <summary>
    /// A miss with a null transform does nothing. Enemies lose the current PlayerState damage
    /// whichever role swings, while a Player always loses exactly 1 health.
    /// </summary>
    private void Damaged(RaycastHit2D hit)
    {

        if (hit.transform != null)
        {
            if (hit.collider.gameObject.tag == "Enemy")
            {
                EnemyHealth enemyHealth = hit.collider.GetComponent<EnemyHealth>();
                enemyHealth.AddHealth(-PlayerState.GetDamage());
                enemyHealth.twen = hit.collider.transform.DOMoveY(enemyHealth.transform.position.y + 0.2f, 0.1f);
                if (enemyHealth.GetHealth() <= 0)
                {

                    // On a kill the spawner is told, the bounce tween is killed, the enemy moves
                    // to layer 2 and loses its controller, and 10 experience is granted; flying
                    // enemies get gravity so they fall.
                    Camera.main.GetComponent<BotsSpaun>().RemoveEnemy();
                    if (enemyHealth.twen != null)
                    {
                        enemyHealth.twen.Kill();
                    }
                    
                    enemyHealth.gameObject.layer = 2;
                    enemyHealth.GetComponent<EnemyController>().enabled = false;
                    AddExp(10);

                    if (hit.collider.GetComponent<PlayerMove>() != null)
                    {
                        hit.collider.GetComponent<PlayerMove>().Death();
                        hit.collider.GetComponent<PlayerMove>().enabled = false;
                    }
                    else if (hit.collider.GetComponent<EnemyFly>() != null)
                    {
                        hit.collider.GetComponent<EnemyFly>().Death();
                        hit.collider.GetComponent<EnemyFly>().enabled = false;
                        enemyHealth.rb.isKinematic = false;
                        enemyHealth.rb.gravityScale = 1;
                        enemyHealth.GetComponent<EnemyFly>().enabled=false;
                    }
                }
                ps.PlaySound(1);
                isSoundPlayed = true;

            }
            else if (hit.collider.gameObject.tag == "Player")
            {
                PlayerState.AddHealth(-1);
                // Clones the struck object's child TextMesh 1 unit above it as a visible marker
                // that floats up 1 unit over 3 s and is then destroyed.
                GameObject obj=Instantiate(hit.collider.GetComponentInChildren<TextMesh>().gameObject,new Vector3( hit.transform.position.x,hit.transform.position.y+1f,hit.transform.position.z),new Quaternion());
                //помигать хп
                obj.GetComponent<MeshRenderer>().enabled = true;
                
                // A clone of a mirrored character can come out with scale x of -1, which would
                // show the text backwards.
                if (obj.transform.lossyScale.x ==-1)
                {
                   
                    obj.transform.localScale = new Vector3(1, 1, 1);
                }
                obj.transform.DOMoveY(obj.transform.position.y + 1, 3f).OnComplete(()=>Destroy(obj));
                
                // AddHealth() clamps at 0, so this catches the killing blow; Death() ignores
                // repeat calls.
                if (PlayerState.GetHealth() <= 0)
                {
                    hit.collider.GetComponent<PlayerMove>().Death();
                }
                ps.PlaySound(1);
                isSoundPlayed = true;
            }
            else
            {
                // Untagged targets react only with a ResConnection; reaching 0 health grants 1
                // experience, and the Tree or Rock tag picks sound 3 or 4.
                ResConnection res = hit.collider.GetComponent<ResConnection>();
                if (res != null)
                {
                    res.TakeDamage();
                    if (res.GetHealth() <= 0)
                    {
                        
                        AddExp(1);
                    }
                    if (hit.collider.tag == "Tree")
                    {
                        ps.PlaySound(3);
                        isSoundPlayed = true;
                    }
                    else if (hit.collider.tag == "Rock")
                    {
                        ps.PlaySound(4);
                        isSoundPlayed = true;
                    }
                }
            }


        }

    }
    /// <summary>Возвращает инструмент игроку на тот что был до копания</summary>
    public void ChangeInstrumentToStart()
    {
        if (isNeedChangeInstrument)
        {
            ci.Change(instrNumb);
            isNeedChangeInstrument = false;
        }
    }
    /// <summary>Включает удар, чтобы человек начал копошится, меняет инструмент на кирку</summary>
    /// <param name="startInstrument">инструмент к которомы придется вернуться после копания. (см. мануал по методу ChangeInstrument.Change())</param>
    public void Dig(int startInstrument)
    {
        // Ignored mid-swing. Without an animator the instrument still becomes 2 but no swing
        // starts, so the swap stays armed until ChangeInstrumentToStart() runs.
        if (!isHit)
        {
            if (animator != null)
            {
                Hit();
            }
            ci.Change(2);
            isNeedChangeInstrument = true;
            instrNumb = startInstrument;
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
    }

    private void OnTriggerStay2D(Collider2D other)
    {
    }
    public void StartHit()
    {
        isPlayerNeedHit = true;
    }
    public void StopHit()
    {
        isPlayerNeedHit = false;
    }

    /// <summary>
    /// ShowExpText() shows text only for the player, since enemies have no textExp.
    /// </summary>
    private void AddExp(int i)
    {
        PlayerState.AddExp(i);
        pm.ShowExpText(i);
    }

}
