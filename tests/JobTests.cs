/*
 * Plays a small game scene through its player, tool, enemy and survival code and checks the
 * results by position, health, counters, visible text and console lines. Each test gets its own
 * GameScene, because xUnit builds a new instance of the class for every test. PlayerState is read
 * and set through static calls, so its values carry across tests, which are kept from running in
 * parallel. Sounds and ads are checked by the "sound: …" and "ad: …" lines they print, captured by
 * Output. Place and Swing give most tests the same start and the same swing.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test a job of shared/design.md, then the rules they rest on, each in the example's scene.</summary>
public class JobTests
{
    private readonly GameScene scene = new GameScene();

    private PlayerMove Move
    {
        get { return scene.player.GetComponent<PlayerMove>(); }
    }

    private PlayerHit Hand
    {
        get { return scene.hand.GetComponent<PlayerHit>(); }
    }

    /// <summary>
    /// Sends Console output to a StringWriter while the action runs and returns what was written.
    /// The finally block restores the old writer even if the action throws, so later tests still
    /// print to the real console.
    /// </summary>
    private static string Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>Stops the enemies and puts the player at x, facing that way.</summary>
    private void Place(float x, int turn)
    {
        // Disabling each EnemyController keeps enemies from walking into the test; the
        // null-conditional call zeroes movement only on enemies that have a PlayerMove.
        foreach (GameObject e in scene.enemies)
        {
            e.GetComponent<EnemyController>().enabled = false;
            e.GetComponent<PlayerMove>()?.Move(0);
        }
        scene.player.transform.position = new Vector3(x, 0, 0);
        // Move(turn) then Move(0) leaves the player facing the given way with no walking input
        // left set.
        Move.Move(turn);
        Move.Move(0);
    }

    /// <summary>One swing, as the button gives it, up to its animation event.</summary>
    private string Swing()
    {
        // One physics step sits between StartHit and StopHit, like a button press. The 0.3 s run
        // lets the animation event land, since an event fired at once deals nothing (see the
        // animation-event test).
        return Output(() =>
        {
            Hand.StartHit();
            scene.Step();
            Hand.StopHit();
            scene.Run(0.3f);
        });
    }

    private string[] Texts()
    {
        // Only meshes whose MeshRenderer is enabled count, so hidden popups are left out.
        return UnityEngine.Object.FindObjectsOfType<TextMesh>().Where(t => t.GetComponent<MeshRenderer>().enabled).Select(t => t.text).ToArray();
    }

    [Fact]
    public void WalkMovesEachPhysicsStepTurnsStopsAndWaitsOutThePause()
    {
        Place(0, 1);
        Move.Move(1);
        scene.Run(1);
        // After one second of walking the player is at x 3, so the walk covers 3 units a second.
        Assert.Equal(3f, scene.player.transform.position.x, 3);
        Move.Move(-1);
        scene.Step();
        Assert.Equal(-1, scene.player.transform.localScale.x);
        Move.Move(0);
        float x = scene.player.transform.position.x;
        scene.Run(0.5f);
        Assert.Equal(x, scene.player.transform.position.x);
        // The pause is set on the camera's Pause component, and the player must not move while
        // paused even with input set.
        scene.camera.GetComponent<Pause>().isPause = true;
        Move.Move(1);
        scene.Run(0.5f);
        Assert.Equal(x, scene.player.transform.position.x);
    }

    [Fact]
    public void JumpRisesFromTheGroundAndLandsButNotFromTheAir()
    {
        Place(0, 1);
        Rigidbody2D body = scene.player.GetComponent<Rigidbody2D>();
        Assert.Contains("sound: jump", Output(() => Move.StartJump()));
        scene.Run(0.5f);
        Assert.True(scene.player.transform.position.y > 2);
        Vector2 velocity = body.velocity;
        // A second jump in the air prints no sound and leaves the vertical velocity as it was.
        Assert.Equal("", Output(() => Move.StartJump()));
        Assert.Equal(velocity.y, body.velocity.y);
        scene.Run(2);
        Assert.Equal(0, scene.player.transform.position.y, 3);
    }

    [Fact]
    public void HitDealsTheToolsDamageAndHopsTheEnemyOrMisses()
    {
        Place(0, 1);
        // An enemy at 1.2 is inside the swing's reach when the player faces right; after Move(-1)
        // the same swing misses.
        scene.enemy.transform.position = new Vector3(1.2f, 0, 0);
        Assert.Contains("sound: hit", Swing());
        scene.Run(0.05f);
        // 10 - 6 = 4: the fist (tool 0) deals 6, as ToolsSetTheirDamage shows.
        Assert.Equal(4, scene.enemy.GetComponent<EnemyHealth>().GetHealth());
        Assert.True(scene.enemy.transform.position.y > 0.05f);
        Move.Move(-1);
        Assert.Contains("sound: miss", Swing());
    }

    [Fact]
    public void KillCountsTheWalkerOnceGivesXpAndDropsBehindIt()
    {
        Place(0, 1);
        scene.enemy.transform.position = new Vector3(1.2f, 0, 0);
        // Health 6 against the fist's 6 damage makes one swing a kill.
        scene.enemy.GetComponent<EnemyHealth>().health = 6;
        // A fixed seed makes the drop choice repeatable, so the drop can be checked as Water.
        UnityEngine.Random.InitState(1);
        Swing();
        Assert.Equal(2, scene.camera.GetComponent<BotsSpaun>().enemyCount);
        Assert.Equal(2, scene.enemy.layer);
        Assert.False(scene.enemy.GetComponent<EnemyController>().enabled);
        Assert.True(scene.enemy.GetComponent<Animator>().parameters["Death"]);
        Assert.Equal(10, PlayerState.GetExp());
        Assert.Contains("+10xp", Texts());
        // Index 1 skips the environment's own Transform, which GetComponentsInChildren returns
        // first.
        Transform drop = scene.environment.transform.GetComponentsInChildren<Transform>()[1];
        Assert.Equal("Water(Clone)", drop.gameObject.name);
        // 1.2 + 1 = 2.2: the drop lands one unit past the enemy, on the side away from the player.
        Assert.Equal(2.2f, drop.position.x, 3);
        // A second swing at the dead enemy must make no hit sound and change neither the count nor
        // the XP.
        Assert.DoesNotContain("sound: hit", Swing());
        Assert.Equal(2, scene.camera.GetComponent<BotsSpaun>().enemyCount);
        Assert.Equal(10, PlayerState.GetExp());
    }

    [Fact]
    public void KilledFlyerIsCountedOnceDiesAndFalls()
    {
        Place(0, 1);
        scene.flyer.transform.position = new Vector3(0.5f, 0.8f, 0);
        scene.flyer.GetComponent<EnemyHealth>().health = 6;
        Swing();
        Assert.Equal(2, scene.camera.GetComponent<BotsSpaun>().enemyCount);
        Assert.Equal(10, PlayerState.GetExp());
        Assert.True(scene.flyer.GetComponent<Animator>().parameters["Death"]);
        Assert.False(scene.flyer.GetComponent<EnemyFly>().enabled);
        // Moving the player away and running one second lets the dead flyer fall to y 0.
        Place(3, 1);
        scene.Run(1);
        Assert.Equal(0, scene.flyer.transform.position.y, 3);
    }

    [Fact]
    public void GatherGivesTheTreesWoodToTheSwordAndTheRocksStoneToThePickaxe()
    {
        Place(-1.5f, -1);
        scene.hand.GetComponent<ChangeInstrument>().Change(1);
        string sounds = Swing() + Swing() + Swing();
        // Splitting on the marker gives one more piece than there are matches, so three pieces
        // plus one means three tree sounds.
        Assert.Equal(3, sounds.Split("sound: tree").Length - 1);
        Assert.Equal(3, PlayerState.GetTree());
        Assert.Equal(1, PlayerState.GetExp());
        // After three swings the tree's ResConnection is gone, and one XP has been given.
        Assert.DoesNotContain(scene.tree.GetComponent<ResConnection>(), UnityEngine.Object.FindObjectsOfType<ResConnection>());
        Place(-4.5f, -1);
        scene.hand.GetComponent<ChangeInstrument>().Change(2);
        Assert.Contains("sound: rock", Swing() + Swing() + Swing());
        Assert.Equal(3, PlayerState.GetRock());
        // The rock gives a second XP, for 2 in all.
        Assert.Equal(2, PlayerState.GetExp());
    }

    [Fact]
    public void ToolsSetTheirDamage()
    {
        ChangeInstrument tools = scene.hand.GetComponent<ChangeInstrument>();
        int[] damage = { 6, 2, 3 };
        // Each index is also a position in the damage table: tool 0 deals 6, tool 1 deals 2, tool
        // 2 deals 3.
        for (int i = 2; i >= 0; i--)
        {
            tools.Change(i);
            Assert.Equal(i, PlayerState.GetInstrument());
            Assert.Equal(damage[i], PlayerState.GetDamage());
        }
    }

    [Fact]
    public void DigTakesTheBlockUnderThePlayerWithoutAMissThenGivesTheToolBack()
    {
        Place(0, 1);
        scene.hand.GetComponent<ChangeInstrument>().Change(1);
        int blocks = UnityEngine.Object.FindObjectsOfType<BoxCollider2D>().Length;
        // Dig switches to tool 2 at once, and the tool is still 2 after two swings. The third
        // swing gives tool 1 back, and none of the three may print a miss.
        string sounds = Output(() => Hand.Dig(PlayerState.GetInstrument())) + Swing() + Swing();
        Assert.Equal(2, PlayerState.GetInstrument());
        sounds += Swing();
        Assert.DoesNotContain("sound: miss", sounds);
        Assert.Equal(1, PlayerState.GetInstrument());
        scene.Run(1);
        // With the block under it gone, the player falls one unit.
        Assert.Equal(-1, scene.player.transform.position.y, 3);
        scene.hand.GetComponent<ChangeInstrument>().Change(2);
        Swing();
        Swing();
        Swing();
        // Each dig removes one BoxCollider2D, so two digs leave two fewer.
        Assert.Equal(blocks - 2, UnityEngine.Object.FindObjectsOfType<BoxCollider2D>().Length);
    }

    [Fact]
    public void EnemyWalksUpTurnsStrikesWithAFloatingMinusOneAndKillsButNotWhilePaused()
    {
        Place(0, 1);
        scene.enemy.GetComponent<EnemyController>().enabled = true;
        scene.enemy.transform.position = new Vector3(-3, 0, 0);
        // The loop stops at the first lost health point or after 300 steps, whichever comes first.
        // It relies on health starting at 20.
        for (int i = 0; i < 300 && PlayerState.GetHealth() == 20; i++)
        {
            scene.Step();
        }
        Assert.Equal(19, PlayerState.GetHealth());
        // Single fails unless exactly one popup is visible, and it must read "-1".
        TextMesh popup = UnityEngine.Object.FindObjectsOfType<TextMesh>().Single(t => t.GetComponent<MeshRenderer>().enabled);
        Assert.Equal("-1", popup.text);
        scene.Run(3.1f);
        Assert.DoesNotContain(popup, UnityEngine.Object.FindObjectsOfType<TextMesh>());
        // Standing 0.8 left of the enemy keeps the player in reach, so repeated strikes must lower
        // health within 1.2 s.
        scene.player.transform.position = scene.enemy.transform.position - new Vector3(0.8f, 0, 0);
        int health = PlayerState.GetHealth();
        scene.Run(1.2f);
        Assert.True(PlayerState.GetHealth() < health);
        scene.camera.GetComponent<Pause>().isPause = true;
        // Health is read after 0.7 s of pause, then must hold for the next 1.2 s.
        scene.Run(0.7f);
        health = PlayerState.GetHealth();
        scene.Run(1.2f);
        Assert.Equal(health, PlayerState.GetHealth());
        scene.camera.GetComponent<Pause>().isPause = false;
        // With one health point left, the next strike kills, which prints the ad and leaves health
        // at 0.
        PlayerState.SetHealth(1);
        Assert.Contains("ad: shown", Output(() => scene.Run(1.2f)));
        Assert.Equal(0, PlayerState.GetHealth());
    }

    [Fact]
    public void PlayerDeathStopsTheCameraShowsAnAdAndRunsOnce()
    {
        Place(0, 1);
        Move.Move(1);
        scene.Run(0.5f);
        float x = scene.camera.transform.position.x;
        // While the player is alive, the camera's x follows the player's x.
        Assert.Equal(scene.player.transform.position.x, x);
        string once = Output(() => Move.Death());
        // The first death prints exactly a death sound and then an ad line; a second call prints
        // nothing.
        Assert.Equal("sound: death" + Environment.NewLine + "ad: shown" + Environment.NewLine, once);
        Assert.True(scene.player.GetComponent<Animator>().parameters["Death"]);
        Assert.Equal("", Output(() => Move.Death()));
        scene.Run(0.5f);
        // Walking input is still set, yet the camera stays where it stopped at death.
        Assert.Equal(x, scene.camera.transform.position.x);
    }

    [Fact]
    public void SurvivalClockTakesFoodEach30sAndWaterEach60sThenKills()
    {
        Place(0, 1);
        scene.Run(29);
        Assert.Equal(10, PlayerState.GetFood());
        scene.Run(2);
        Assert.Equal(9, PlayerState.GetFood());
        scene.Run(28);
        Assert.Equal(10, PlayerState.GetWater());
        scene.Run(2);
        Assert.Equal(9, PlayerState.GetWater());
        scene.camera.GetComponent<Pause>().isPause = true;
        scene.Run(31);
        // 29 + 2 + 28 + 2 = 61 s unpaused takes food at 30 and 60, leaving 8, and 31 paused
        // seconds take none.
        Assert.Equal(8, PlayerState.GetFood());
        scene.camera.GetComponent<Pause>().isPause = false;
        PlayerState.SetFood(1);
        // With food at 1, the next food tick within 31 s empties it, which kills the player and
        // shows the ad.
        Assert.Contains("ad: shown", Output(() => scene.Run(31)));
        Assert.Equal(0, PlayerState.GetHealth());
    }

    [Fact]
    public void SaveDataTurnsVector3IntoMyVector3AndBack()
    {
        PlayerSaveData data = new PlayerSaveData();
        data.PlayerPosition = new Vector3(1, 2, 3);
        Vector3 back = data.PlayerPosition;
        Assert.Equal(new[] { 1f, 2f, 3f }, new[] { back.x, back.y, back.z });
    }

    [Fact]
    public void HealthFoodAndWaterStayWithinZeroAndStartAndRunningOutKills()
    {
        PlayerState.AddHealth(5);
        PlayerState.AddFood(5);
        PlayerState.AddWater(5);
        // Adding 5 to full values leaves them at 20, 10 and 10, so these are the caps.
        Assert.Equal(new[] { 20, 10, 10 }, new[] { PlayerState.GetHealth(), PlayerState.GetFood(), PlayerState.GetWater() });
        PlayerState.AddHealth(-25);
        Assert.Equal(0, PlayerState.GetHealth());
        PlayerState.SetHealth(20);
        // Taking 11 from water clamps it to 0, and empty water also sets health to 0; food behaves
        // the same.
        PlayerState.AddWater(-11);
        Assert.Equal(new[] { 0, 0 }, new[] { PlayerState.GetWater(), PlayerState.GetHealth() });
        PlayerState.SetHealth(20);
        PlayerState.AddFood(-10);
        Assert.Equal(new[] { 0, 0 }, new[] { PlayerState.GetFood(), PlayerState.GetHealth() });
    }

    [Fact]
    public void SetDamageLastsThroughAChangeOfToolAndAnOddToolKeepsTheDamage()
    {
        PlayerState.SetInstrument(1);
        PlayerState.SetDamage(9);
        PlayerState.SetInstrument(0);
        // Tool 0's damage stays 6 while a set damage of 9 comes back with tool 1. Tool 7, not in
        // the table, keeps the 9.
        Assert.Equal(6, PlayerState.GetDamage());
        PlayerState.SetInstrument(1);
        Assert.Equal(9, PlayerState.GetDamage());
        PlayerState.SetInstrument(7);
        Assert.Equal(9, PlayerState.GetDamage());
    }

    [Fact]
    public void ResourceCountersAndTheirArrayStayInStep()
    {
        PlayerState.SetTree(1);
        PlayerState.SetRock(1);
        PlayerState.SetAbstractRes(1);
        PlayerState.SetCoal(1);
        PlayerState.SetIron(1);
        PlayerState.AddTree(1);
        PlayerState.AddRock(1);
        PlayerState.AddAbstractRes(1);
        PlayerState.AddCoal(1);
        PlayerState.AddIron(1);
        for (int i = 0; i < 5; i++)
        {
            PlayerState.AddResourse(i, i);
        }
        // Each counter is set to 1 and raised by 1, then AddResourse adds its index: 2 + 0 … 2 +
        // 4. The array and the single getters must agree.
        int[] counts = { 2, 3, 4, 5, 6 };
        Assert.Equal(counts, PlayerState.GetResourses());
        Assert.Equal(counts, new[] { PlayerState.GetTree(), PlayerState.GetRock(), PlayerState.GetAbstractRes(), PlayerState.GetCoal(), PlayerState.GetIron() });
    }

    [Fact]
    public void AnAnimationEventBeforeHitSpeedDealsNothingAndTheNextCompletesTheSwing()
    {
        Place(0, 1);
        scene.enemy.transform.position = new Vector3(1.2f, 0, 0);
        Hand.Hit();
        // An animation event right after Hit, before the swing's speed has passed, leaves health
        // at 10; 0.35 s later the swing lands and health is 4.
        Hand.HitFromAnimator();
        Assert.Equal(10, scene.enemy.GetComponent<EnemyHealth>().GetHealth());
        scene.Run(0.35f);
        Assert.Equal(4, scene.enemy.GetComponent<EnemyHealth>().GetHealth());
    }

    [Fact]
    public void TheFistMissesTheTreeAndTheSwordTheRock()
    {
        Place(-1.5f, -1);
        Assert.Contains("sound: miss", Swing());
        Place(-4.5f, -1);
        scene.hand.GetComponent<ChangeInstrument>().Change(1);
        Assert.Contains("sound: miss", Swing());
        // The fist misses the tree and the sword misses the rock, so both still have all 3 of
        // their health.
        Assert.Equal(new[] { 3, 3 }, new[] { scene.tree.GetComponent<ResConnection>().GetHealth(), scene.rock.GetComponent<ResConnection>().GetHealth() });
    }
}
