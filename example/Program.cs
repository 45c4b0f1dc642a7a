// The start: lays out the level, in place of the scene file, and plays typed lines of keys.
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps the built objects in public static fields so that the printed state line, and the tests
/// after a run, can read them.
/// </summary>
public static class Program
{
    public static GameObject player, enemy, cam, healthBar, winPanel;

    /// <summary>
    /// Every box gets a Transform from the GameObject constructor and a Collider2D of width by
    /// height centred on (x, y); passing a tag makes it a moving body, adding a Rigidbody2D and
    /// raising the collider half a unit, so the player at (0, 0) spans y 0 to 1 and rests on the
    /// ground top at y 0.
    /// </summary>
    static GameObject Box(float x, float y, float width, float height, string tag = null)
    {
        var box = new GameObject { tag = tag };
        box.transform.position = new Vector3(x, y, 0);
        var collider = box.AddComponent<Collider2D>();
        collider.size = new Vector2(width, height);
        if (tag != null)
        {
            collider.offset = new Vector2(0, 0.5f);
            box.AddComponent<Rigidbody2D>();
        }
        return box;
    }

    /// <summary>
    /// Writes a private instance field by reflection; a misspelt name makes GetField return null
    /// and the call throw.
    /// </summary>
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    public static void Main()
    {
        // Resets the scene and static counters so Main can run many times in one process, as the
        // tests do.
        GameObject.scene.Clear();
        GameManager.gemCounter = 0;
        Time.timeScale = 1;
        // Layer 8 marks ground, matched by the masks 1 << 8 given to the player and the enemy.
        Box(-6, -0.5f, 6, 1).layer = 8;
        Box(8.75f, -0.5f, 22.5f, 1).layer = 8;
        // The tag is set after Box returns, so this border under the level stays a static collider
        // with no Rigidbody2D.
        Box(0, -10.5f, 80, 1).tag = "DeathBoarder";
        player = Box(0, 0, 1, 1, "Player");
        player.AddComponent<AudioSource>().clip = new AudioClip { name = "jump" };
        var movement = player.AddComponent<PlayerMovement>();
        movement.animatior = player.AddComponent<Animator>();
        movement.groundlayer = 1 << 8;
        Set(movement, "runspeed", 5f);
        Set(movement, "jumpspeed", 8f);
        player.AddComponent<PlayerController_Script>();
        player.AddComponent<PlayerDeath>();
        enemy = Box(-6, 0, 1, 1, "enemy");
        var patrol = enemy.AddComponent<AIPatrol>();
        patrol.walkSpeed = 100;
        patrol.rb = enemy.GetComponent<Rigidbody2D>();
        patrol.groundlayer = 1 << 8;
        patrol.groundCheckPos = new GameObject().transform;
        patrol.groundCheckPos.parent = enemy.transform;
        patrol.groundCheckPos.localPosition = new Vector3(0.6f, -0.1f, 0);
        var gemSound = new AudioClip { name = "gem" };
        // Fourteen untagged trigger gems at x 2 to 15 that block nothing.
        for (int x = 2; x < 16; x++)
        {
            var gem = Box(x, 0.5f, 0.5f, 0.5f);
            gem.GetComponent<Collider2D>().isTrigger = true;
            gem.AddComponent<Gem>().gemSound = gemSound;
        }
        cam = new GameObject();
        cam.AddComponent<CameraMovement>().player = player;
        healthBar = new GameObject();
        healthBar.AddComponent<Image>();
        healthBar.AddComponent<HealthBarScript>();
        winPanel = new GameObject();
        winPanel.SetActive(false);
        var manager = new GameObject().AddComponent<GameManager>();
        manager.respawnPoint = new GameObject().transform;
        manager.player = player;
        manager.gemsText = new GameObject().AddComponent<TextMeshProUGUI>();
        Set(manager, "WinPanel", winPanel);
        bool quit = false;
        // Quit raises this event, and the flag stops both the line loop and the frame loop.
        Application.quitting += () => quit = true;
        for (string line; !quit && (line = Console.ReadLine()) != null;)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
            // A leading integer is the frame count and is dropped from the words; otherwise one
            // frame runs, so "10 leftarrow" holds LeftArrow for 10 frames and "5" idles for 5.
            int frames = int.TryParse(words.FirstOrDefault(), out int count) && words.Remove(words[0]) ? count : 1;
            // Keys are held only for the frames of their own line.
            Input.held.Clear();
            words.ForEach(Word);
            for (int i = 0; i < frames && !quit; i++)
            {
                Engine.Frame();
            }
            var (p, c) = (player.transform.position, cam.transform.position);
            Console.WriteLine($"player {p.x:0.##} {p.y:0.##} health {player.GetComponent<PlayerController_Script>().Health} bar {healthBar.GetComponent<Image>().fillAmount:0.##} gems "
                + $"{GameManager.instance.gemsText.text} camera {c.x:0.##} {c.y:0.##} enemy {enemy.transform.position.x:0.##} facing {enemy.transform.localScale.x} win {winPanel.activeSelf}");
        }
    }

    static void Word(string word)
    {
        // "exit" is taken only while the win panel shows and is otherwise reported as skipped;
        // IsDefined rejects numeric words such as "7" that TryParse would accept.
        if (word == "gizmos")
        {
            Engine.Send("OnDrawGizmos");
        }
        else if (word == "exit" && winPanel.activeSelf)
        {
            GameManager.instance.ExitGame();
        }
        else if (Enum.TryParse(word, true, out KeyCode key) && Enum.IsDefined(key))
        {
            Input.held.Add(key);
        }
        else
        {
            Console.WriteLine($"skipped: {word}");
        }
    }
}
