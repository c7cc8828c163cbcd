// The start: the scenes, the keyboard, the buttons and the screen.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Example
{
    public static GameObject player, chaser, music;
    public static ChangeScene playButton;
    static GameObject[] pool;

    static GameObject Make(float x = 0, float y = 0, float radius = 0, bool isTrigger = true, GameObject parent = null){
        var go = new GameObject();
        go.transform.position = new Vector3(x, y, 0);
        go.transform.parent = parent?.transform;
        if (radius > 0){
            var c = go.AddComponent<Collider2D>();
            (c.radius, c.isTrigger) = (radius, isTrigger);
        }
        return go;
    }

    static GameObject Item(bool key, float x = 0){
        var go = Make(x, 0, 0.5f);
        go.tag = "Pickup";
        go.AddComponent<Collectable>().mcGuffin = key;
        return go;
    }

    /// <summary>Prefabs first: they stay out of every scene.</summary>
    public static void Setup(){
        // Level passes this pair, one key item and one plain item, to the spawner as its pool.
        pool = new[] { Item(true), Item(false) };
        // Scene 0 sets player to null so the status line prints no position left over from a
        // level, and stores the new button in playButton.
        Engine.scenes = new() { () => (player, playButton) = (null, Make().AddComponent<ChangeScene>()), Level };
    }

    static void Level(){
        var hud = Make();
        hud.tag = "GameController";
        var gm = hud.AddComponent<GameManager>();
        gm.scoreText = Make(parent: hud).AddComponent<Text>();
        gm.mcGuffinsText = Make(parent: hud).AddComponent<Text>();
        gm.pauseCanvas = Make(parent: hud);
        gm.scores = new();

        player = Make(0, 0, 0.5f, false);
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Move>().speed = 50;
        player.AddComponent<Collect>();
        player.AddComponent<GetCaught>();

        var follow = (chaser = Make(-6, 6, 0.5f)).AddComponent<FollowTarget>();
        (follow.follow, follow.speed, follow.target) = (true, 1, player.transform);

        var spawner = Make().AddComponent<ObjectSpawner>();
        spawner.spawnPoints = new[] { Make(2).transform, Make(4).transform };
        spawner.objectPool = pool;
        Item(true, 6);

        var randomize = (music = Make()).AddComponent<RandomizeAudio>();
        randomize.AS = music.AddComponent<AudioSource>();
        randomize.Audios = new[] { new AudioClip { name = "theme-a" }, new AudioClip { name = "theme-b" } };

        var sfx = Make().AddComponent<AudioSource>();
        sfx.clip = new AudioClip { name = "unlock" };
        // The solid lock (radius 1) and the trigger exit (radius 0.5) share a centre. While the
        // lock is live it holds the player's centre at least 1.5 away, but the exit fires only
        // below 1.0.
        Make(6, -2, 1, false).AddComponent<LevelLock>().sfx = sfx;
        Make(6, -2, 0.5f).AddComponent<LevelExit>();
    }

    static void Main(){
        Setup();
        SceneManager.LoadScene(0);
        Engine.Frame();
        GameManager gm = null;
        while (Console.ReadLine() is string line){
            var word = line.Split(' ');
            if (word[0] == "esc") Input.keys.Add(KeyCode.Escape);
            else if (word[0] == "continue") gm?.ContinueGame();
            else if (word[0] == "play") playButton.SwitchScene(1);
            else foreach (char k in word[0])
                if ("wsda".IndexOf(k) is int n and >= 0) Input.axes[n < 2 ? "Vertical" : "Horizontal"] = 1 - n % 2 * 2;
            // An optional second word gives the frame count. Axes hold for all those frames, while
            // a key lasts one frame because the engine clears keys after Update.
            for (int i = word.Length > 1 ? int.Parse(word[1]) : 1; i > 0; i--) Engine.Frame();
            Input.axes.Clear();
            // gm is looked up again after each line, since a scene load replaces the HUD.
            gm = GameObject.FindGameObjectWithTag("GameController")?.GetComponent<GameManager>();
            Console.WriteLine($"scene {SceneManager.GetActiveScene().buildIndex} {player?.transform.position} {gm?.scoreText.text}|{gm?.mcGuffinsText.text} lock:{gm?.levelLock?.activeSelf} pause:{gm?.pauseCanvas.activeSelf} [{string.Join(",", gm?.scores ?? [])}]");
        }
    }
}
