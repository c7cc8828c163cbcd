using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Example;

public class GameTests
{
    readonly GameManager gm;
    static Transform Player => player.transform;
    static GameObject[] Items => GameObject.FindGameObjectsWithTag("Pickup");

    public GameTests(){
        // Only an object marked kept survives a load, so this makes the lookup below find the new
        // HUD. If none exists, Destroy(null) matches nothing.
        Object.Destroy(GameObject.FindGameObjectWithTag("GameController"));
        (Time.timeScale, Time.fixedDeltaTime) = (1, 0.02f);
        Setup();
        SceneManager.LoadScene(1);
        Run(1);
        gm = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManager>();
    }

    static void Run(int frames, float axis = 0){
        Input.axes["Horizontal"] = axis;
        for (; frames > 0; frames--) Engine.Frame();
    }

    static void Visit(Vector3 at){
        Player.position = at;
        Run(1);
    }

    [Fact]
    public void HeldAxisPushesAndPlayerCoasts(){
        // The player's x keeps growing after the axis drops to 0, because the stub's velocity has
        // no drag.
        Run(5, 1);
        float x = Player.position.x;
        Run(5);
        Assert.True(x > 0 && Player.position.x > x);
    }

    [Fact]
    public void EachPickupScoresOneAndDisappears(){
        foreach (var item in Items){
            string score = "Score: " + (gm.score + 1);
            Visit(item.transform.position);
            Assert.True(gm.scoreText.text == score && !item.activeSelf);
        }
    }

    [Fact]
    public void LockBlocksExitUntilLastMcGuffin(){
        var keys = Items.Where(o => o.GetComponent<Collectable>().mcGuffin).ToArray();
        Assert.Equal(keys.Length, gm.mcGuffins);
        foreach (var key in keys){
            // At (6, -2.8) the player is 0.8 from the lock's centre, a gap of 0.8 - 1.5 = -0.7.
            // The stub pushes the player down to (6, -3.5), which is 1.5 from the exit and beyond
            // its reach of 1.0, so the score stays below 10.
            Visit(new Vector3(6, -2.8f, 0));
            Assert.True(gm.levelLock.activeSelf && gm.score < 10);
            Visit(key.transform.position);
        }
        Assert.True(gm.mcGuffinsText.text == "McGuffins: 0" && gm.levelLock.GetComponent<LevelLock>().sfx.isPlaying);
    }

    [Fact]
    public void OpenExitAddsTenAndRebuildsLevel(){
        var oldLock = gm.levelLock;
        foreach (var item in Items) Visit(item.transform.position);
        Visit(new Vector3(6, -2, 0));
        // LoadScene acts only at the start of a frame, so this frame lets a load queued during the
        // visit take effect.
        Run(1);
        Assert.Single(GameObject.FindGameObjectsWithTag("GameController"));
        Assert.True(gm.score > 10 && gm.levelLock != oldLock && gm.levelLock.activeSelf);
    }

    [Fact]
    public void ChaserClosesInHaltsWhilePausedAndCatches(){
        var follower = chaser.transform;
        float start = (follower.position - Player.position).magnitude;
        Run(10);
        gm.PauseGame();
        Run(10);
        // At speed 1, ten frames of 0.02 s close about 0.2, and the paused frames add nothing.
        Assert.Equal(start - 0.2f, (follower.position - Player.position).magnitude, 3);
        gm.ContinueGame();
        gm.score = 1;
        follower.position = Player.position;
        Run(2);
        Assert.True(gm.scores.Single() == 1 && gm.score == 0 && SceneManager.GetActiveScene().buildIndex == 0);
    }

    [Fact]
    public void EscapePausesAndContinueResumes(){
        Input.keys.Add(KeyCode.Escape);
        Run(1);
        Assert.True(gm.pauseCanvas.activeSelf && Time.timeScale == 0);
        gm.ContinueGame();
        Assert.True(!gm.pauseCanvas.activeSelf && Time.timeScale == 1 && Time.fixedDeltaTime == 0.02f);
    }

    [Fact]
    public void PlayLoadsLevel(){
        SceneManager.LoadScene(0);
        Run(1);
        playButton.SwitchScene(1);
        Run(1);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void EachSpawnPointGetsOneItem(){
        // Only copies placed under a spawn point have a parent; the fixed key at x 6 has none.
        var parents = Items.Select(o => o.transform.parent).Where(p => p != null).ToList();
        Assert.True(parents.Count == 2 && parents.Distinct().Count() == 2);
    }

    [Fact]
    public void MusicPlaysOneOfTheClips(){
        var audio = music.GetComponent<RandomizeAudio>();
        Assert.True(audio.Audios.Contains(audio.AS.clip) && audio.AS.isPlaying);
    }
}
