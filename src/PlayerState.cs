using UnityEngine;

/// <summary>
/// All game state is static and shared, and Awake resets it. A second instance would reset it
/// again, and the Get methods return whatever was last set.
/// </summary>
public class PlayerState : MonoBehaviour
{
    static int health;
    static int food;
    static int water;

    //инструмент
    static int instrument;
    //урон
    static int damage;
    //урон для каждого инструмента
    static int[] damages;
    //ресурсы
    //0-tree,1-rock,2-abstract,3-coal,4-iron
    static int trees;
    static int rocks;
    static int abstractRes;
    static int coal;
    static int iron;

    /// <summary>
    /// Mirrors the five separate counters. Every Set, Add and AddResourse must update both or they
    /// drift apart.
    /// </summary>
    static int[] resoursesCount;
    //таймер на аптечки
    float t;
    int timer;



    static int startHealth = 20;
    static int startFood = 10;
    static int startWater = 10;

    Pause pause;


    /// <summary>Опыт игрока</summary>
    static int exp;

    // Use this for initialization
    void Awake()
    {

        health = startHealth;
        food = startFood;
        water = startWater;
        trees = 2;
        rocks = 2;
        abstractRes = 0;
        coal = 2;
        iron = 2;
        resoursesCount = new int[5];
        resoursesCount[0] = trees;
        resoursesCount[1] = rocks;
        resoursesCount[2] = abstractRes;
        resoursesCount[3] = coal;
        resoursesCount[4] = iron;
        instrument = 0;
        damage = 6;
        timer = 0;

        damages = new int[] { 6, 2, 3 };

        exp = 0;
        pause = Camera.main.GetComponent<Pause>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!pause.GetPause())
        {
            // Counts the frame's own time, so one tick lasts one second of game time at any frame
            // rate.
            t += Time.deltaTime;
        }
        // Counting one tick per second, water falls by 1 every 60 ticks and food by 1 every 30. A
        // start value of 10 water lasts 600 ticks.
        if (t >= 1)
        {

            timer++;
            t = 0;
            if (timer % 60 == 0)
            {
                PlayerState.AddWater(-1);
                if (PlayerState.GetHealth() <= 0)
                {
                    GetComponent<PlayerMove>().Death();
                }
            }
            if (timer % 30 == 0)
            {
                PlayerState.AddFood(-1);
                if (PlayerState.GetHealth() <= 0)
                {
                    GetComponent<PlayerMove>().Death();
                }
            }
        }
    }


    /// <summary>Устанавливает текущее здоровье</summary>
    public static void SetHealth(int h)
    {
        health = h;
    }

    /// <summary>Устанавливает текущий уровень еды</summary>
    public static void SetFood(int f)
    {
        food = f;
    }

    /// <summary>Устанавливает текущий уровень воды</summary>
    public static void SetWater(int w)
    {
        water = w;
    }

    /// <summary>Устанавливает начальный счетчик здоровья</summary>
    public static void SetStartHealth(int h)
    {
        startHealth = h;
    }
    /// <summary>Устанавливает начальный счетчик еды</summary>
    public static void SetStartFood(int f)
    {
        startFood = f;
    }
    /// <summary>Устанавливает начальный счетчик воды</summary>
    public static void SetStartWater(int w)
    {
        startWater = w;
    }
    /// <summary>Возвращает текущий уровень здоровья</summary>
    public static int GetHealth()
    {
        return health;
    }
    /// <summary>Возвращает текущий уровень еды</summary>
    public static int GetFood()
    {
        return food;
    }
    /// <summary>Возвращает текущий уровень воды</summary>
    public static int GetWater()
    {
        return water;
    }
    /// <summary>Возвращает начальный уровень здоровья</summary>
    public static int GetStartHealth()
    {
        return startHealth;
    }
    /// <summary>Возвращает начальный уровень еды</summary>
    public static int GetStartFood()
    {
        return startFood;
    }
    /// <summary>Возвращает начальный уровень воды</summary>
    public static int GetStartWater()
    {
        return startWater;
    }
    /// <summary>Добавить n здоровья</summary>
    public static void AddHealth(int h)
    {
        PlayerState.health += h;

        // Health is clamped to the range 0..startHealth, so healing cannot exceed the starting
        // maximum.
        if (health > startHealth)
        {
            health = startHealth;
        }
        if (health < 0)
        {
            health = 0;
        }
    }
    /// <summary>Добавить n еды</summary>
    public static void AddFood(int f)
    {
        food += f;
        if (food > startFood)
        {
            food = startFood;
        }
        // Running out of food or water sets health straight to zero, and the Update checks then
        // kill the player.
        if (food <= 0)
        {
            food = 0;
            health = 0;
        }
    }
    /// <summary>Добавить n воды</summary>
    public static void AddWater(int w)
    {
        water += w;
        if (water > startWater)
        {
            water = startWater;
        }
        if (water <= 0)
        {
            water = 0;
            health = 0;
        }
    }
    /// <summary>Установить инструмент и его урон</summary>
    /// <param name="i">0- кулак,1-Iron Sword, 2-Iron Pickaxe</param>
    public static void SetInstrument(int i)
    {
        instrument = i;
        // Any i outside 0 to 2 stores the instrument but keeps the previous damage.
        switch (i)
        {
            case 0:
                PlayerState.damage = PlayerState.damages[0];
                break;
            case 1:
                PlayerState.damage = PlayerState.damages[1];
                break;
            case 2:
                PlayerState.damage = PlayerState.damages[2];
                break;
        }
    }
    /// <summary>Возвращает тип инструмента в данный момент</summary>
    /// <returns>0-кулаки, 1-меч, 2-киркаы</returns>
    public static int GetInstrument()
    {
        return instrument;
    }
    /// <summary>Устанавливает урон сейчас</summary>
    /// <param name="d">Урон</param>
    public static void SetDamage(int d)
    {
        PlayerState.damage = d;
        
        // Also writes back into the per-tool table, so the new damage lasts through switching
        // tools. Throws if the instrument is outside 0 to 2.
        damages[PlayerState.GetInstrument()] = d;
    }
    /// <summary>Возвращает текущий урон</summary>
    public static int GetDamage()
    {
        return PlayerState.damage;
    }
    /// <summary>Устанавливает колличество древесины</summary>
    public static void SetTree(int t)
    {
        trees = t;
        resoursesCount[0] = t;
    }
    /// <summary>Вернуть колличество древесины</summary>
    public static int GetTree()
    {
        return trees;
    }

    /// <summary>Добавить ресурс дерева</summary>
    public static void AddTree(int t)
    {
        trees += t;
        resoursesCount[0] += t;
    }
    /// <summary>Устанавливает колличество камней</summary>
    public static void SetRock(int r)
    {
        rocks = r;
        resoursesCount[1] = r;
    }
    /// <summary>Вернуть колличество камней</summary>
    public static int GetRock()
    {
        return rocks;
    }
    /// <summary>Добавить ресурс камня</summary>
    public static void AddRock(int r)
    {
        rocks += r;
        resoursesCount[1] += r;
    }
    /// <summary>Устанавливает колличество пластины</summary>
    public static void SetAbstractRes(int a)
    {
        abstractRes = a;
        resoursesCount[2] = a;
    }
    /// <summary>Вернуть колличество пластины</summary>
    public static int GetAbstractRes()
    {
        return abstractRes;
    }
    /// <summary>Добавить ресурс пластины</summary>
    public static void AddAbstractRes(int a)
    {
        abstractRes += a;
        resoursesCount[2] += a;
    }
    /// <summary>Устанавливает колличество угля</summary>
    public static void SetCoal(int c)
    {
        coal = c;
        resoursesCount[3] = c;
    }
    /// <summary>Вернуть колличество угля</summary>
    public static int GetCoal()
    {
        return coal;
    }

    /// <summary>Добавить ресурс угля</summary>
    public static void AddCoal(int c)
    {
        coal += c;
        resoursesCount[3] += c;
    }
    /// <summary>Устанавливает колличество железа</summary>
    public static void SetIron(int i)
    {
        iron = i;
        resoursesCount[4] = i;
    }
    /// <summary>Вернуть колличество железа</summary>
    public static int GetIron()
    {
        return iron;
    }
    /// <summary>Добавить ресурс железа</summary>
    public static void AddIron(int i)
    {
        iron += i;
        resoursesCount[4] += i;
    }
    /// <summary>Вернуть колличество ресурсов массивом. В массиве ресурсы: 0-древесина 1-камень 2-пластины 3-уголь 4-железо</summary>
    public static int[] GetResourses()
    {
        // Returns the live array, so a caller that edits it changes the stored counts without
        // updating the separate fields.
        return resoursesCount;
    }
    /// <summary>Устанавливает опыт</summary>
    /// <param name="e">Количество опыта</param>
    public static void SetExp(int e)
    {
        exp = e;
    }

    /// <summary>Добавляет ресурс
    /// <para>0 - дерево</para>
    /// <para>1 - камень</para>
    /// <para>2 - пластина</para>
    /// <para>3 - уголь</para>
    /// <para>4 - железо</para>
    /// </summary>
    public static void AddResourse(int resId, int count)
    {
        // resId must be 0 to 4 or the index throws before the switch runs.
        resoursesCount[resId] += count;
        switch (resId)
        {
            case 0:
                trees += count;
                break;
            case 1:
                rocks += count;
                break;
            case 2:
                abstractRes += count;
                break;
            case 3:
                coal += count;
                break;
            case 4:
                iron += count;
                break;
        }
    }

    /// <summary>метод возвращающий колличество ресурса
    /// <para> 0 - дерево </para> 
    /// <para> 1 - камень </para> 
    /// <para> 2 - пластина </para> 
    /// <para> 3 - уголь </para> 
    /// <para> 4 - железо </para> 
    /// </summary>
    public static int GetResourse(int resId)
    {
        return resoursesCount[resId];
    }

    /// <summary>Возвращает количество опыта</summary>
    /// <returns>Количество опыта</returns>
    public static int GetExp()
    {
        return exp;
    }


    /// <summary>Добавляет опыт</summary>
    public static void AddExp(int e)
    {
        exp += e;
    }

}
