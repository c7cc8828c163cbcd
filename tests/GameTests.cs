using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameTests
{
    readonly GameManager gm;
    static Transform Player => Example.player.transform;

    /// <summary>A fresh level: no manager left from another test, time running.</summary>
    public GameTests()
    {
        Object.Destroy(GameObject.FindGameObjectWithTag("GameController"));
        (Time.timeScale, Time.fixedDeltaTime) = (1, 0.02f);
        Input.axes.Clear();
        Example.Setup();
        SceneManager.LoadScene(1);
        Run(1);
        gm = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManager>();
    }

    static void Run(int frames)
    {
        for (; frames > 0; frames--) Engine.Frame();
    }

    static GameObject[] Items(bool keys = false) =>
        GameObject.FindGameObjectsWithTag("Pickup").Where(o => !keys || o.GetComponent<Collectable>().mcGuffin).ToArray();

    static void Visit(Vector3 at)
    {
        Player.position = at;
        Run(1);
    }

    [Fact]
    public void HeldAxisPushesAndPlayerCoasts()
    {
        Input.axes["Horizontal"] = 1;
        Run(5);
        Input.axes.Clear();
        float x = Player.position.x;
        Run(5);
        Assert.True(x > 0 && Player.position.x > x);
    }

    [Fact]
    public void EachPickupScoresOneAndDisappears()
    {
        foreach (var item in Items())
        {
            int score = gm.score;
            Visit(item.transform.position);
            Assert.Equal("Score: " + (score + 1), gm.scoreText.text);
            Assert.False(item.activeSelf);
        }
    }

    [Fact]
    public void LockBlocksExitUntilLastMcGuffin()
    {
        Assert.Equal(Items(true).Length, gm.mcGuffins);
        foreach (var key in Items(true))
        {
            Visit(new Vector3(6, -2.8f, 0));
            Assert.True(gm.levelLock.activeSelf && gm.score < 10);
            Visit(key.transform.position);
        }
        Assert.False(gm.levelLock.activeSelf);
        Assert.True(gm.levelLock.GetComponent<LevelLock>().sfx.isPlaying);
        Assert.Equal("McGuffins: 0", gm.mcGuffinsText.text);
    }

    [Fact]
    public void OpenExitAddsTenAndRebuildsLevel()
    {
        var oldLock = gm.levelLock;
        foreach (var key in Items(true)) Visit(key.transform.position);
        int score = gm.score;
        Visit(new Vector3(6, -2, 0));
        Run(1);
        Assert.Equal(gm, GameObject.FindGameObjectsWithTag("GameController").Single().GetComponent<GameManager>());
        Assert.Equal(score + 10, gm.score);
        Assert.True(gm.levelLock != oldLock && gm.levelLock.activeSelf);
        Assert.Equal(Items(true).Length, gm.mcGuffins);
    }

    [Fact]
    public void ChaserClosesInHaltsWhilePausedAndCatches()
    {
        float Distance() => (Example.chaser.transform.position - Player.position).magnitude;
        float start = Distance();
        Run(10);
        gm.PauseGame();
        Run(10);
        Assert.Equal(start - 0.2f, Distance(), 3);
        gm.ContinueGame();
        Visit(Items()[0].transform.position);
        Example.chaser.transform.position = Player.position;
        Run(2);
        Assert.Equal(new[] { 1 }, gm.scores);
        Assert.Equal(0, gm.score);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void EscapePausesAndContinueResumes()
    {
        Input.keys.Add(KeyCode.Escape);
        Run(1);
        Input.axes["Horizontal"] = 1;
        Run(5);
        Assert.True(gm.pauseCanvas.activeSelf && Player.position.x == 0);
        gm.ContinueGame();
        Run(5);
        Assert.False(gm.pauseCanvas.activeSelf);
        Assert.True(Player.position.x > 0);
    }

    [Fact]
    public void PlayLoadsLevel()
    {
        SceneManager.LoadScene(0);
        Run(1);
        Example.playButton.SwitchScene(1);
        Run(1);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void EachSpawnPointGetsOneItem()
    {
        var parents = Items().Select(o => o.transform.parent).Where(p => p != null);
        Assert.Equal(2, parents.Distinct().Count());
        Assert.Equal(2, parents.Count());
    }

    [Fact]
    public void MusicPlaysOneOfTheClips()
    {
        var audio = Example.music.GetComponent<RandomizeAudio>();
        Assert.Contains(audio.AS.clip, audio.Audios);
        Assert.True(audio.AS.isPlaying);
    }
}
