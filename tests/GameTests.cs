/*
 * Drives whole play-throughs with the same typed commands as the console game and checks scenes,
 * positions, labels, sounds and saved scores. Each test calls Start, which points PlayerPrefs at a
 * fresh temp file, clears the static last score and reboots the engine at the splash. Start can
 * also step through the menu to a chosen difficulty. Helpers look objects up in Engine.live by
 * name or tag, taking the newest when a name repeats, and move or remove them to set up a case.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance per test, so each test gets its own empty prefs file and no best
    /// score leaks in.
    /// </summary>
    string prefs = Path.GetTempFileName();

    void Start(string difficulty = null)
    {
        PlayerPrefs.Open(prefs);
        // lastscore is static and outlives Boot, so it is zeroed for each run.
        score_mange.lastscore = 0;
        Game.Boot();
        // Each 0.02 wait is one frame, and a requested scene load happens at the end of that
        // frame.
        if (difficulty != null) Do("click skip LoadScene", "wait 0.02", "click star " + difficulty, "wait 0.02");
    }

    static void Do(params string[] lines) => lines.ToList().ForEach(Game.Do);
    static GameObject Obj(string name) => Engine.live.Last(g => g.name == name);
    static GameObject[] Tagged(string tag) => Engine.live.Where(g => g.tag == tag).ToArray();
    static string Label(string name) => Obj(name).GetComponent<Text>().text;
    static bool Playing(string name) => Obj(name).GetComponent<AudioSource>().isPlaying;
    static float Spawn() => Obj("carspawner").GetComponent<car_spawner>().spp;
    /// <summary>
    /// With the car spawner gone, no traffic arrives to end the round.
    /// </summary>
    static void NoTraffic() => Object.Destroy(Obj("carspawner"));
    static void PlayerTo(float x, float y = -3) => Obj("player").transform.position = new Vector3(x, y, 0);

    [Fact]
    public void SplashOpensMenuAfterTwoSecondsOrOnSkip()
    {
        Start();
        // 1.9 s is 114 frames, before the two-second switch; 0.15 s more makes 123 frames, past
        // it.
        Do("wait 1.9");
        Assert.Equal("splash", Engine.scene);
        Do("wait 0.15");
        Assert.Equal("starting", Engine.scene);
        Start();
        // The skip button reaches the menu within one frame.
        Do("click skip LoadScene", "wait 0.02");
        Assert.Equal("starting", Engine.scene);
    }

    [Fact]
    public void MenuMusicPlaysOnceAcrossScenes()
    {
        Start("Easy");
        var music = Obj("music");
        Do("click controller Restart", "wait 0.05");
        Assert.Equal("starting", Engine.scene);
        // The music object from the first menu visit is kept, not rebuilt.
        Assert.Same(music, Engine.live.Single(g => g.name == "music"));
        Assert.True(Playing("music"));
    }

    [Fact]
    public void DifficultySetsIntervalPlaysSoundAndOpensGame()
    {
        Start();
        Do("click skip LoadScene", "wait 0.02", "click star Hard");
        Assert.True(Playing("buttonsound"));
        Do("wait 0.05");
        Assert.Equal("Game", Engine.scene);
        Assert.Equal(0.45f, Spawn());
    }

    [Fact]
    public void ArrowsSteerTiltAndStayOnRoad()
    {
        Start("Easy");
        NoTraffic();
        var car = Obj("player").transform;
        Do("right 0.2");
        Assert.Equal(1f, car.position.x, 3);
        Assert.True(car.rotation.z < -0.1f);
        Assert.True(Playing("skid"));
        Do("left 2");
        // Two seconds left from x = 1 would go far past -1.9, so the car is held at that edge.
        Assert.Equal(-1.9f, car.position.x, 3);
        Assert.True(car.rotation.z > 0.1f);
        Do("wait 1");
        // With the keys released, the tilt returns to straight within a second.
        Assert.Equal(0f, car.rotation.z, 3);
    }

    [Fact]
    public void RoadScrollsWithGameTime()
    {
        Start("Easy");
        Do("wait 1");
        Assert.Equal(0.1f, Obj("road").GetComponent<Renderer>().material.mainTextureOffset.y, 3);
    }

    [Fact]
    public void CarsSpawnEachIntervalFallAndLeave()
    {
        Start("Hard");
        // The player is moved up to y = 50, out of the cars' way, so no falling car can hit it.
        PlayerTo(0, 50);
        Do("wait 1.05");
        var first = Tagged("car").Single();
        Assert.InRange(first.transform.position.x, -2.13f, 2.17f);
        Assert.InRange(first.transform.position.y, 5f, 6f);
        // Cars come turned 90 degrees about z.
        Assert.Equal(Quaternion.Euler(0, 0, 90).z, first.transform.rotation.z, 4);
        Do("wait 0.45");
        Assert.Equal(2, Tagged("car").Length);
        Do("wait 1.2");
        // A destroyed car compares equal to null through the stub's == operator.
        Assert.True(first == null);
    }

    [Fact]
    public void ThreeCoinsACycleAndCatchingOneCountsIt()
    {
        Start("Easy");
        Do("wait 1.4");
        var coins = Tagged("coin");
        Assert.Equal(3, coins.Length);
        PlayerTo(coins[0].transform.position.x);
        Do("wait 0.2");
        // The caught coin is destroyed on contact.
        Assert.True(coins[0] == null);
        Assert.Equal("coins: 1", Label("coins"));
        Assert.True(Playing("coinsound"));
        Assert.False(Obj("gameover").activeSelf);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void CrashEndsTheRound()
    {
        Start("Easy");
        Do("wait 1.05");
        var car = Tagged("car").Single().transform;
        PlayerTo(car.position.x);
        Do("wait 1");
        Assert.True(Playing("crash"));
        Assert.False(Playing("gamemusic"));
        Assert.True(Obj("gameover").activeSelf);
        // With timeScale 0, deltaTime is 0, so the car and the score stay frozen, as checked
        // below.
        Assert.Equal(0f, Time.timeScale);
        var (y, score) = (car.position.y, Label("points"));
        Do("wait 1");
        Assert.Equal(y, car.position.y);
        Assert.Equal(score, Label("points"));
    }

    [Fact]
    public void ScoreCountsAndBestIsSavedAndNotLowered()
    {
        Start("Easy");
        NoTraffic();
        Do("wait 4.05");
        Assert.Equal("5", Label("points"));
        Assert.Equal("Your Score: 5", Label("yourscore"));
        Assert.Equal("HighScore: 5", Label("best"));
        Start("Easy");
        NoTraffic();
        // The second round reads the best score that the first round saved to the same prefs file.
        Do("wait 0.85");
        Assert.Equal("Highscore: 5", Label("highscore"));
        Assert.Equal("HighScore: 5", Label("best"));
        Assert.Equal("Your Score: 1", Label("yourscore"));
    }

    [Fact]
    public void PauseAndResume()
    {
        Start("Easy");
        Do("click controller pauseGame");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Obj("pause").activeSelf);
        Assert.False(Obj("pausebutton").activeSelf);
        Assert.True(Playing("pausemusic"));
        Do("click controller Resumegame");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Obj("pause").activeSelf);
        Assert.True(Obj("pausebutton").activeSelf);
        Assert.False(Playing("pausemusic"));
    }

    [Fact]
    public void RestartsResetTheRoundAndMenuStartsANewOne()
    {
        Start("Medium");
        Do("wait 1.4");
        PlayerTo(Tagged("coin")[0].transform.position.x);
        Do("wait 0.2");
        Assert.Equal("coins: 1", Label("coins"));
        // Restart1 from the pause panel restarts the round with time running again, and lastscore
        // shows the finished round's score.
        Do("click controller pauseGame", "click controller Restart1", "wait 0.05");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("0", Label("points"));
        Assert.Equal("coins: 0", Label("coins"));
        Assert.Equal("lastscore:1", Label("lastscore"));
        Do("click controller Restart", "wait 0.02", "click star Easy", "wait 0.05");
        Assert.Equal(1.2f, Spawn());
        // Only one menu star exists after the return to the menu.
        Assert.Single(Engine.live, g => g.GetComponent<star>() != null);
    }

    [Fact]
    public void ButtonSoundPlays()
    {
        Start("Easy");
        Do("click controller playThisSoundEffect");
        Assert.True(Playing("buttonsound"));
    }
}
