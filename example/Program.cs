/*
 * Reads commands from the console, one a line, drives the scene built by GameScene through them,
 * and prints its state after each good command. Main loops until the input ends or a line reads
 * quit, skipping blank lines. Run checks the words, calls the player's, hand's or camera's
 * components, then steps one frame, or runs the frames of a wait. A bad command prints a message
 * and neither steps nor prints. Print reads the player's state, enemies, resources, ground, drops,
 * visible texts and pause flag.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>The start: builds the scene, then takes typed commands, one a line, and prints the scene after each.</summary>
public static class Program
{
    /// <summary>
    /// Names for the entries of PlayerState.GetResourses by position; Print indexes this with each
    /// entry's position, so it covers five entries.
    /// </summary>
    private static readonly string[] resourseNames = { "wood", "stone", "plates", "coal", "iron" };

    public static void Main()
    {
        // Sets invariant culture so numbers print with a dot as the decimal sign whatever the
        // machine's culture; parsing below sets it explicitly anyway.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        GameScene scene = new GameScene();
        Console.WriteLine("commands: right, left, stop, jump, hit, release, tool N (0 fist, 1 sword, 2 pickaxe), dig, met, pause, resume, wait S, quit");
        Print(scene);
        string line;
        // ReadLine gives null at the end of input, which ends the loop as quit does; quit
        // surrounded by spaces still counts.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            // Empty entries are dropped, so runs of spaces split like one and a line of only
            // spaces gives no words and is skipped.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            string error = Run(scene, words);
            if (error != null)
            {
                Console.WriteLine(error);
                continue;
            }
            Print(scene);
        }
    }

    /// <summary>Acts on one command and runs its frames; says what is wrong with a bad one, and then changes nothing.</summary>
    private static string Run(GameScene scene, string[] words)
    {
        // Looked up on each command, from the player and from its hand.
        PlayerMove pm = scene.player.GetComponent<PlayerMove>();
        PlayerHit ph = scene.hand.GetComponent<PlayerHit>();
        // Only tool and wait take an argument, as in "tool 2" or "wait 1.5".
        bool numbered = words[0] == "tool" || words[0] == "wait";
        float n = 0;
        // Allows two words for tool and wait and one for the rest, so "jump now" is refused before
        // anything runs.
        if (words.Length > (numbered ? 2 : 1))
        {
            return "too many words: " + string.Join(" ", words);
        }
        // Refuses a missing, unparsable or negative argument, and a tool other than exactly 0, 1
        // or 2: "tool 1.5" is refused, "tool 1.0" passes and becomes 1.
        if (numbered && (words.Length < 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out n) || n < 0
            || (words[0] == "tool" && n != 0 && n != 1 && n != 2)))
        {
            return words[0] == "tool" ? "tool takes 0, 1 or 2" : "wait takes a number of seconds";
        }
        switch (words[0])
        {
            case "right":
                pm.Move(1);
                break;
            case "left":
                pm.Move(-1);
                break;
            case "stop":
                pm.Move(0);
                break;
            case "jump":
                pm.StartJump();
                break;
            case "hit":
                ph.StartHit();
                break;
            case "release":
                ph.StopHit();
                break;
            case "tool":
                scene.hand.GetComponent<ChangeInstrument>().Change((int)n);
                break;
            case "dig":
                ph.Dig(PlayerState.GetInstrument());
                break;
            case "met":
                pm.Met();
                break;
            case "pause":
            case "resume":
                // Both words only set the flag; the frame below still runs either way.
                scene.camera.GetComponent<Pause>().isPause = words[0] == "pause";
                break;
            case "wait":
                // Returns before the single step at the end, so wait runs exactly its own frames
                // and "wait 0" runs none.
                scene.Run(n);
                return null;
            default:
                return "unknown command: " + words[0];
        }
        // Every other good command takes effect over one frame here, as Update reads what the call
        // set.
        scene.Step();
        return null;
    }

    private static void Print(GameScene scene)
    {
        Vector3 p = scene.player.transform.position;
        int[] res = PlayerState.GetResourses();
        Console.WriteLine($"player x {p.x:F2} y {p.y:F2} facing {(scene.player.GetComponent<PlayerMove>().isTurnLeft ? "left" : "right")}"
            + $" | health {PlayerState.GetHealth()} food {PlayerState.GetFood()} water {PlayerState.GetWater()} xp {PlayerState.GetExp()}"
            + $" | tool {PlayerState.GetInstrument()} damage {PlayerState.GetDamage()} | "
            + string.Join(" ", res.Select((r, i) => resourseNames[i] + " " + r)));
        // An enemy whose layer is 2 is marked dead; count is the camera's BotsSpaun count, not the
        // list's length.
        Console.WriteLine("enemies: " + string.Join(" | ", scene.enemies.Select(e => $"{e.name} x {e.transform.position.x:F2} y {e.transform.position.y:F2}"
            + $" health {e.GetComponent<EnemyHealth>().GetHealth()}{(e.layer == 2 ? " dead" : "")}"))
            + $" | count {scene.camera.GetComponent<BotsSpaun>().enemyCount}");
        Vector3 c = scene.camera.transform.position;
        // GetComponentsInChildren includes Environment's own Transform first, so Skip(1) leaves
        // only what lies under it.
        string drops = string.Join(", ", scene.environment.transform.GetComponentsInChildren<Transform>().Skip(1)
            .Select(t => $"{t.gameObject.name} at {t.position.x:F2} {t.position.y:F2}"));
        // Ground blocks are counted as BoxCollider2D on layer 8: 62 at the start, fewer as blocks
        // are dug away.
        Console.WriteLine($"tree health {scene.tree.GetComponent<ResConnection>().GetHealth()} | rock health {scene.rock.GetComponent<ResConnection>().GetHealth()}"
            + $" | ground blocks {UnityEngine.Object.FindObjectsOfType<BoxCollider2D>().Count(b => b.gameObject.layer == 8)}"
            + $" | drops: {(drops == "" ? "none" : drops)} | camera x {c.x:F2} y {c.y:F2}");
        // Only texts whose MeshRenderer is on are listed, so the player's two hidden texts appear
        // only after something turns them on.
        string texts = string.Join(", ", UnityEngine.Object.FindObjectsOfType<TextMesh>().Where(t => t.GetComponent<MeshRenderer>().enabled)
            .Select(t => $"\"{t.text}\" at {t.transform.position.x:F2} {t.transform.position.y:F2}"));
        Console.WriteLine($"texts: {(texts == "" ? "none" : texts)} | paused: {(scene.camera.GetComponent<Pause>().GetPause() ? "yes" : "no")}");
    }
}
