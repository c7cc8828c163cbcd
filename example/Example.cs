// The start: the host's part. It makes the title and level scenes in code, as the editor would,
// reads the keyboard and buttons from standard input and prints what the screen would show.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Example
{
    public static GameObject player, chaser, music;
    public static ChangeScene playButton;
    static GameObject[] pool;

    static GameObject Make(string name, float x = 0, float y = 0, GameObject parent = null)
    {
        var go = new GameObject(name);
        go.transform.position = new Vector3(x, y, 0);
        go.transform.parent = parent?.transform;
        return go;
    }

    static GameObject Circle(GameObject go, float radius, bool isTrigger)
    {
        var c = go.AddComponent<Collider2D>();
        (c.radius, c.isTrigger) = (radius, isTrigger);
        return go;
    }

    static GameObject Item(bool key, float x = 0)
    {
        var go = Circle(Make(key ? "McGuffin" : "Coin", x), 0.5f, true);
        go.tag = "Pickup";
        go.AddComponent<Collectable>().mcGuffin = key;
        return go;
    }

    /// <summary>Lists the scenes and makes the prefabs, which stay out of every scene.</summary>
    public static void Setup()
    {
        pool = new[] { Item(true), Item(false) };
        Engine.scenes = new() { () => playButton = Make("Play").AddComponent<ChangeScene>(), Level };
    }

    static void Level()
    {
        var manager = Make("GameManager");
        manager.tag = "GameController";
        var gm = manager.AddComponent<GameManager>();
        gm.scoreText = Make("Score", 0, 0, manager).AddComponent<Text>();
        gm.mcGuffinsText = Make("McGuffins", 0, 0, manager).AddComponent<Text>();
        gm.pauseCanvas = Make("Pause", 0, 0, manager);
        gm.scores = new();

        player = Circle(Make("Player"), 0.5f, false);
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Move>().speed = 50;
        player.AddComponent<Collect>();
        player.AddComponent<GetCaught>();

        var follow = Circle(chaser = Make("Chaser", -6, 6), 0.5f, true).AddComponent<FollowTarget>();
        (follow.follow, follow.speed, follow.target) = (true, 1, player.transform);

        var spawner = Make("Spawner").AddComponent<ObjectSpawner>();
        spawner.spawnPoints = new[] { Make("Spawn", 2).transform, Make("Spawn", 4).transform };
        spawner.objectPool = pool;
        Item(true, 6);

        var randomize = (music = Make("Music")).AddComponent<RandomizeAudio>();
        randomize.AS = music.AddComponent<AudioSource>();
        randomize.Audios = new[] { new AudioClip { name = "theme-a" }, new AudioClip { name = "theme-b" } };

        var sfx = Make("Unlock").AddComponent<AudioSource>();
        sfx.clip = new AudioClip { name = "unlock" };
        Circle(Make("Lock", 6, -2), 1, false).AddComponent<LevelLock>().sfx = sfx;
        Circle(Make("Exit", 6, -2), 0.5f, true).AddComponent<LevelExit>();
    }

    static void Main()
    {
        Setup();
        SceneManager.LoadScene(0);
        Engine.Frame();
        GameManager gm = null;
        for (string line; (line = Console.ReadLine()) != null;)
        {
            var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (word.Length == 0) continue;
            if (word[0] == "esc") Input.keys.Add(KeyCode.Escape);
            else if (word[0] == "continue") gm?.ContinueGame();
            else if (word[0] == "play") playButton.SwitchScene(1);
            else foreach (char k in word[0])
                if ("wsda".IndexOf(k) is int n and >= 0) Input.axes[n < 2 ? "Vertical" : "Horizontal"] = 1 - n % 2 * 2;
            for (int i = word.Length > 1 ? int.Parse(word[1]) : 1; i > 0; i--) Engine.Frame();
            Input.axes.Clear();
            gm = GameObject.FindGameObjectWithTag("GameController")?.GetComponent<GameManager>();
            Console.WriteLine($"scene {SceneManager.GetActiveScene().buildIndex} | player {player?.transform.position} | {gm?.scoreText.text} | {gm?.mcGuffinsText.text} | lock {gm?.levelLock?.activeSelf} | pause {gm?.pauseCanvas.activeSelf} | scores [{string.Join(", ", gm?.scores ?? [])}]");
        }
    }
}
