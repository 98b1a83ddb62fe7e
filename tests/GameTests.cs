using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-in engine is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game at MainMenu, as the host does, and plays it with typed input.</summary>
public class GameTests
{
    /// <summary>
    /// Everything printed through the engine during a test collects here, so tests can search it
    /// for lines such as "animation Charge" or "no button to click".
    /// </summary>
    readonly StringWriter output = new StringWriter();

    /// <summary>
    /// xUnit builds a new instance for each test, so this runs before every test. Output is set
    /// before Start so that startup prints are captured too. The seed of 7 makes the round picked
    /// at each pause repeatable.
    /// </summary>
    public GameTests()
    {
        Engine.Output = output;
        Random.InitState(7);
        Scenes.Register();
        Engine.Start("MainMenu");
    }

    static void Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            Program.Execute(line);
        }
    }

    static string Scene => SceneManager.GetActiveScene().name;
    static int Health => HealthSystem.instance.health;
    /// <summary>
    /// First throws if no sound has the given name, so a misspelt name fails the test at once.
    /// </summary>
    static AudioSource Sound(string name) => AudioManager.instance.sounds.First(s => s.name == name).source;

    /// <summary>
    /// From the first test, the game scene loads between 0.9 and 1.1 seconds after the click, so
    /// 1.1 seconds is just enough.
    /// </summary>
    static void EnterGame() => Do("click", "wait 1.1");

    /// <summary>
    /// Runs until the pause picks a round and, given a round, sets the request to it as the pause
    /// does; then runs the frame that starts it.
    /// </summary>
    static void NextRound(int round = 0)
    {
        // This loop has no frame limit, so it never ends if no round is ever picked.
        while (GameManager.instance.miniGame == 0)
        {
            Engine.Frame();
        }
        if (round != 0)
        {
            // The chained assignment sets both fields to the same round, which overrides the
            // random pick.
            GameManager.instance.miniGame = GameManager.instance.miniGamePlayed = round;
        }
        Engine.Frame();
    }

    [Fact]
    public void PlayStartsThemeAndLoadsTheGameAfterOneSecond()
    {
        Do("wait 0.5", "click");
        Assert.True(Sound("Theme").isPlaying);
        Assert.False(Sound("Menu").isPlaying);
        Do("wait 0.9");
        Assert.Equal("MainMenu", Scene);
        Do("wait 0.2");
        Assert.Equal("SampleScene", Scene);
    }

    [Fact]
    public void EachPauseScoresAndStartsARound()
    {
        EnterGame();
        // At 4.9 seconds into the game the score is still 0, and at 5.1 seconds it is 1 and a
        // round from 1 to 3 has been picked. This places the first pause at about five seconds.
        Do("wait 4.9");
        Assert.Equal("Score: 0", GameManager.instance.scoreText.text);
        Do("wait 0.2");
        Assert.Equal("Score: 1", GameManager.instance.scoreText.text);
        Assert.InRange(GameManager.instance.miniGamePlayed, 1, 3);
    }

    [Fact]
    public void DodgeRoundLungesArmsThenHandsBack()
    {
        EnterGame();
        NextRound(1);
        var dodge = DodgeMiniGame.instance;
        var arms = dodge.rightArms.Concat(dodge.leftArms).Concat(dodge.topArms).Concat(dodge.bottomArms).ToList();
        // Rest positions are taken before any frame runs, and reach keeps the largest distance any
        // arm moves from its rest over the 240 frames.
        var rest = arms.Select(a => a.position).ToList();
        float reach = 0;
        for (int frame = 0; frame < 240; frame++)
        {
            Engine.Frame();
            reach = System.Math.Max(reach, arms.Select((a, i) => Vector3.Distance(a.position, rest[i])).Max());
        }
        Assert.Contains("animation Charge", output.ToString());
        Assert.Equal(1f, reach, 3);
        // Once the round ends, the request is back to 0 and the dodge object is hidden; five more
        // seconds give the next pause's score of 2.
        Assert.Equal(0, GameManager.instance.miniGamePlayed);
        Assert.False(GameManager.instance.dodgeMiniGame.activeSelf);
        Do("wait 5");
        Assert.Equal(2, GameManager.instance.score);
    }

    [Fact]
    public void WasdMovesBetweenCornersAndNotOffTheGrid()
    {
        EnterGame();
        NextRound(1);
        Do("wait 0.6");
        var player = PlayerController.instance;
        // The player starts at top-left or at bottom-right. D takes it from top-left to top-right,
        // and A takes it from bottom-right to bottom-left. W or S then points off the grid, so the
        // player must stay within 0.05 of that corner.
        bool top = player.isTopLeft;
        Assert.True(top || player.isBottomRight);
        GameObject goal = top ? player.topRightPos : player.bottomLeftPos;
        Do(top ? "press D" : "press A", "wait 2");
        Assert.True(Vector3.Distance(goal.transform.position, player.transform.position) < 0.05f);
        Assert.True(top ? player.isTopRight && !player.isTopLeft : player.isBottomLeft && !player.isBottomRight);
        Do(top ? "press W" : "press S", "wait 0.5");
        Assert.True(Vector3.Distance(goal.transform.position, player.transform.position) < 0.05f);
    }

    [Fact]
    public void ArmHitsCostHeartsBehindAShieldAndTheLastLosesTheGame()
    {
        EnterGame();
        // The dodge object is switched on directly, without a round, so the arm can be moved by
        // hand onto the player.
        GameManager.instance.dodgeMiniGame.SetActive(true);
        Transform arm = DodgeMiniGame.instance.topArms[0];
        void Lunge()
        {
            Vector3 rest = arm.position;
            arm.position = PlayerController.instance.transform.position;
            // Two frames, as one in six has no physics step.
            Engine.Frame();
            Engine.Frame();
            arm.position = rest;
            Engine.Frame();
        }
        Lunge();
        Assert.Equal(2, Health);
        Assert.Contains("Player animation Damage", output.ToString());
        // A second hit right after the first costs nothing. After one second, hits count again: 2
        // hearts become 1, then 0, and the player's animator is then in Lose.
        Lunge();
        Assert.Equal(2, Health);
        Do("wait 1");
        Lunge();
        Assert.Equal(1, Health);
        Do("wait 1");
        Lunge();
        Assert.Equal(0, Health);
        Assert.Equal("Lose", PlayerController.instance.playerAnimator.state);
        // The game-over scene loads between 4.9 and 5.1 seconds after the last heart is lost.
        Do("wait 4.9");
        Assert.Equal("SampleScene", Scene);
        Do("wait 0.2");
        Assert.Equal("GameOverScreen", Scene);
    }

    [Fact]
    public void RestartButtonComesAfterTheSoundsAndLeadsBackToTheMenu()
    {
        // The menu's AudioManager is kept so that the end of the test can check it is the same
        // object after the scenes have changed.
        var kept = AudioManager.instance;
        EnterGame();
        HealthSystem.instance.health = 0;
        Do("wait 5.1");
        Assert.Equal("GameOverScreen", Scene);
        // A click right after the scene loads finds no button. The click after 5.5 seconds
        // succeeds, and MainMenu is active within 0.1 seconds.
        Do("click");
        Assert.Contains("no button to click", output.ToString());
        Do("wait 5.3");
        Assert.True(Sound("GameOverLights").isPlaying);
        Assert.False(Sound("GameOverCallCenter").isPlaying);
        Do("wait 0.2", "click");
        Assert.False(Sound("GameOverCallCenter").isPlaying);
        Do("wait 0.1");
        Assert.Equal("MainMenu", Scene);
        Assert.Same(kept, AudioManager.instance);
        Assert.Same(kept, Object.FindObjectOfType<AudioManager>());
    }

    [Fact]
    public void SnoozeHitKeepsHeartsAndAMissAfterTheButtonCostsOne()
    {
        EnterGame();
        NextRound(2);
        Assert.True(Sound("Alarm").isPlaying);
        // A press at the start of the round and 1.3 seconds of waiting cost no heart, and the
        // round can still be played.
        Do("press Space", "wait 1.3");
        Assert.Equal(3, Health);
        Assert.True(SnoozeMiniGame.instance.canPlay);
        Do("press Space", "wait 0.1");
        Assert.False(Sound("Alarm").isPlaying);
        Assert.Equal("HandPress", GameObject.Find("BarBG").GetComponent<Animator>().state);
        Do("wait 0.5");
        Assert.Equal(3, Health);
        Assert.False(GameManager.instance.snoozeBar.activeSelf);
        Assert.Equal(0, GameManager.instance.miniGamePlayed);

        NextRound(2);
        // A press two seconds into this round misses: one heart is lost, the alarm stops, and the
        // round ends.
        Do("wait 2", "press Space", "wait 0.1");
        Assert.Equal(2, Health);
        Assert.False(Sound("Alarm").isPlaying);
        Assert.False(GameManager.instance.snoozeMiniGame.activeSelf);
        Assert.Equal(0, GameManager.instance.miniGamePlayed);

        // After a miss, Space before the hand reaches the button costs nothing.
        NextRound(2);
        Do("press Space", "wait 0.1");
        Assert.Equal(2, Health);
        // On its way back over the button, Space on a frame without a physics step (every sixth) hits.
        Do("wait 2.5");
        // Rounding guards against float error in the frame count: a quotient of 29.9997 rounds to
        // 30, and 30 % 6 is 0, so the loop goes on; at 35, 35 % 6 is 5, so it stops.
        while (System.Math.Round(Time.time / Time.deltaTime) % 6 != 5)
        {
            Engine.Frame();
        }
        Do("press Space", "wait 0.1");
        Assert.Equal(2, Health);
        Assert.False(Sound("Alarm").isPlaying);
    }

    [Fact]
    public void KnobTurnsLightBarsToTheEndAndTheChaserCostsAHeart()
    {
        // With this seed the first pause picks the knob round.
        Random.InitState(2);
        EnterGame();
        NextRound();
        var knob = KnobMiniGame.instance;
        Assert.Equal(3, GameManager.instance.miniGamePlayed);
        // Counts the volume bars that are currently active.
        int Lit() => knob.volumeBars.Count(b => b.activeSelf);
        // One frame a point, so that the knob's rotation is checked once at each.
        Do("mouse 0 7", "down", "wait 0.02");
        // Wiggling inside the band near the top adds nothing.
        Do("mouse -0.1 7", "wait 0.02", "mouse 0 7", "wait 0.02", "mouse -0.1 7", "wait 0.02");
        Assert.Equal(0, knob.fullCircles);
        while (knob.gameObject.activeSelf)
        {
            int lit = Lit();
            // The four points lie about one unit from (0, 6): the point (-0.34, 5.06) is √(0.1156
            // + 0.8836) ≈ 0.9996 away. Each pass goes from the top through the left, the bottom
            // and the right, and lights exactly one more bar. The loop ends when the knob object
            // hides, at 5 lit bars.
            Do("mouse -1 6", "wait 0.02", "mouse -0.34 5.06", "wait 0.02", "mouse 1 6", "wait 0.02", "mouse -0.1 7", "wait 0.02");
            Assert.Equal(lit + 1, Lit());
        }
        Assert.Equal(5, Lit());
        Assert.Equal(0, GameManager.instance.miniGamePlayed);
        Assert.Equal(3, Health);

        Do("up");
        NextRound(3);
        // Left alone in the knob round, the player still has 3 hearts after 4 seconds. By 4.5
        // seconds one heart is lost, the knob is hidden and the request is back to 0.
        Do("wait 4");
        Assert.Equal(3, Health);
        Do("wait 0.5");
        Assert.Equal(2, Health);
        Assert.False(knob.gameObject.activeSelf);
        Assert.Equal(0, GameManager.instance.miniGamePlayed);
    }
}
