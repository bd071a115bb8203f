// Stand-in for the Unity engine: makes the scene, then runs a frame for each line read.
using System;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;

public class Game
{
    public TextMeshProUGUI coinsText = new(), deathsText = new();
    public GameObject player = new GameObject { tag = "Player" }, enemy = new();
    public GameObject[] coins = { new(), new() };
    GameObject[] objects;

    public Game()
    {
        var hud = new GameObject();
        var state = hud.AddComponent<GameState>();
        var flags = BindingFlags.Instance | BindingFlags.NonPublic;
        // The HUD fields are non-public, so they are set by reflection; renaming either field
        // makes GetField return null and the constructor throw.
        typeof(GameState).GetField("coinsText", flags).SetValue(state, coinsText);
        typeof(GameState).GetField("deathsText", flags).SetValue(state, deathsText);
        player.transform.position = new Vector2(0f, -1.4f);
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        // The capsule is added before the box, so GetComponent<Collider2D>() in Frame picks the
        // capsule for the player's ground check.
        player.AddComponent<CapsuleCollider2D>();
        player.AddComponent<BoxCollider2D>();
        player.AddComponent<PlayerMovement>();
        enemy.AddComponent<Rigidbody2D>();
        // The enemy's box always touches Ground, so its vertical speed is kept from going below
        // zero.
        enemy.AddComponent<BoxCollider2D>().touching = LayerMask.GetMask("Ground");
        enemy.AddComponent<EnemyMovement>();
        foreach (var coin in coins) coin.AddComponent<Coin>();
        objects = new[] { hud, player, enemy }.Concat(coins).ToArray();
        // Start goes out last, once objects holds every object.
        Send("Start");
    }

    void Send(string message)
    {
        // Messages go out in array order (HUD, player, enemy, coins), and inactive objects are
        // skipped.
        foreach (var obj in objects.Where(o => o.activeSelf)) obj.SendMessage(message);
    }

    public void Frame(string line)
    {
        // A blank line gives no words, so FirstOrDefault is null and the frame only runs Update
        // and physics.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        Collider2D body = player.GetComponent<CapsuleCollider2D>(), feet = player.GetComponent<BoxCollider2D>();
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "move":
                player.SendMessage("OnMove", new InputValue(new Vector2(float.Parse(words[1]), float.Parse(words[2]))));
                break;
            case "jump":
                player.SendMessage("OnJump", new InputValue(1f));
                break;
            case "touch":
                // Both colliders get the same mask; "touch" with no names sets it to 0, touching
                // nothing.
                body.touching = feet.touching = LayerMask.GetMask(words[1..]);
                break;
            case "coin":
            case "hit":
                // A coin command takes the first coin still active; with none left, other is null
                // and nothing is sent. Each collider is sent in turn, so the receiver gets two
                // messages.
                var other = words[0] == "hit" ? enemy : coins.FirstOrDefault(c => c.activeSelf);
                other?.SendMessage("OnTriggerEnter2D", body);
                other?.SendMessage("OnTriggerEnter2D", feet);
                break;
            case "edge":
                enemy.SendMessage("OnTriggerExit2D");
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
        // Update runs after the command's message and before the step below, so velocities set
        // there move the objects in the same frame.
        Send("Update");
        foreach (var obj in new[] { player, enemy })
        {
            var rigidbody = obj.GetComponent<Rigidbody2D>();
            // velocity is a field, so y changes in place. At gravityScale 1 each frame lowers it
            // by 9.81 × 0.02 = 0.1962; gravityScale 0 leaves it unchanged.
            rigidbody.velocity.y -= 9.81f * rigidbody.gravityScale * Time.deltaTime;
            // On the ground only downward speed is cut to 0, so a jump still rises; position
            // itself is never clamped.
            if (obj.GetComponent<Collider2D>().IsTouchingLayers(LayerMask.GetMask("Ground")))
                rigidbody.velocity.y = Math.Max(rigidbody.velocity.y, 0f);
            var position = obj.transform.position;
            obj.transform.position = new Vector2(position.x + rigidbody.velocity.x * Time.deltaTime, position.y + rigidbody.velocity.y * Time.deltaTime);
        }
    }

    public override string ToString()
    {
        var transform = player.transform;
        var animator = player.GetComponent<Animator>();
        return $"coins {coinsText.text} deaths {deathsText.text} | player at ({transform.position.x}, {transform.position.y}) facing {transform.localScale.x} walking {animator.GetBool("isWalking")} climbing {animator.GetBool("isClimbing")} | enemy at {enemy.transform.position.x} facing {enemy.transform.localScale.x}";
    }

    static void Main()
    {
        var game = new Game();
        Console.WriteLine(game);
        // Prints the first state, then runs one frame and prints one state line per input line
        // until input ends.
        for (string line; (line = Console.ReadLine()) != null;)
        {
            game.Frame(line);
            Console.WriteLine(game);
        }
    }
}
