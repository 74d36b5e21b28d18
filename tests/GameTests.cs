using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

// One class, so the tests run one at a time: the game keeps static instances and Time.timeScale.
public class GameTests
{
    private readonly MenuManager _menu;

    // Launches from the first scene, as the start does, up to the waiting menu.
    public GameTests()
    {
        // Reset clears the engine's lists, mouse state and time scale, but leaves the game
        // scripts' static instances as the previous test left them.
        Engine.Reset();
        Scenes.First();
        // The first frame runs Start on the first scene's managers and ends with any pending load;
        // the second frame runs Start on what that load created.
        Run(2);
        _menu = Find<MenuManager>("MenuManager");
    }

    private static void Run(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame();
        }
    }

    private static T Find<T>(string name) => Engine.Find(name).GetComponent<T>();

    /// <summary>
    /// Only the effect source is read, so music does not appear here.
    /// </summary>
    private static string[] Sounds => SoundManager.instance._effectSource.played.Select(c => c.name).ToArray();

    private static WebCocoon Cocoon(int index) => Find<WebCocoon>("Cocoon" + index);

    // Spawns through SpawnerManager until a creature of that kind stands in the scene.
    private static GameObject Spawn(string kind)
    {
        // SpawnObject is called without running frames, so clones get Awake and OnEnable but not
        // Start yet. If a clone of this kind already exists, nothing is spawned and the earliest
        // one is returned. Creatures of another kind spawned along the way stay in the scene.
        while (Engine.Find(kind + "(Clone)") == null)
        {
            Find<SpawnerManager>("SpawnerManager").SpawnObject();
        }
        return Engine.Find(kind + "(Clone)");
    }

    /// <summary>
    /// Against a cocoon, whose collider is a trigger, both objects get OnTriggerEnter2D; otherwise
    /// the other collider's isTrigger decides between trigger and collision messages.
    /// </summary>
    private static void Touch(GameObject creature, string other) =>
        Engine.Contact(creature.GetComponent<Collider2D>(), Find<Collider2D>(other));

    // Presses at the first point, drags through the next ones and releases at the last.
    private static void Drag(params (float x, float y)[] points)
    {
        for (int i = 0; i < points.Length; i++)
        {
            // Each point takes one frame, and the mouse is held on all but the last. For example,
            // Drag((0, 0), (0.5f, 1), (1, 1)) gives a button-down at (0, 0), a held frame at (0.5,
            // 1) and a button-up at (1, 1). A single point gives neither edge.
            Engine.mouseHeld = i < points.Length - 1;
            Engine.mousePosition = new Vector2(points[i].x, points[i].y);
            Run(1);
        }
    }

    private void Lose()
    {
        _menu.StartGame();
        for (int i = 0; i < 4; i++)
        {
            // Ten frames are enough for LoseManager's one-cocoon-a-frame count to reach all four.
            Cocoon(i).health = 0;
        }
        Run(10);
    }

    [Fact]
    public void LaunchLoadsMainGameAndFreezesTheMenu()
    {
        // With timeScale at 0, every frame's deltaTime is 0, so five seconds of menu frames
        // advance nothing scaled by time.
        Run(300);
        Assert.Equal(0, Time.timeScale);
        Assert.True(SoundManager.instance._musicSource.isPlaying);
        Assert.DoesNotContain(Engine.Objects, o => o.name.EndsWith("(Clone)"));
    }

    [Fact]
    public void StartButtonRunsTimeAndClicks()
    {
        _menu.PlaySoundUI(Scenes.Clip("Click"));
        _menu.StartGame();
        Assert.True(Find<Animator>("Menu").GetBool("Start"));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(new[] { "Click" }, Sounds);
    }

    [Fact]
    public void SpawnerSpawnsACreatureEveryTwoSecondsAtFirst()
    {
        _menu.StartGame();
        // 119 frames is just under two seconds and 121 just over, so the first spawn is pinned to
        // the two-second mark whichever of frames 120 and 121 reaches it.
        Run(119);
        Assert.DoesNotContain(Engine.Objects, o => o.name.EndsWith("(Clone)"));
        Run(2);
        var creature = Assert.Single(Engine.Objects, o => o.name.EndsWith("(Clone)"));
        // This is the spawners' height set in Scenes.MainGame.
        Assert.Equal(6, creature.transform.position.y);
        Run(120);
        Assert.Equal(2, Engine.Objects.Count(o => o.name.EndsWith("(Clone)")));
    }

    [Theory]
    [InlineData(19.9f, 2f)]
    [InlineData(20f, 1f)]
    [InlineData(90f, 0.5f)]
    public void PaceTiers(float played, float spawnTime)
    {
        // The cases straddle the 20 s boundary: 19.9 expects 2 and 20 expects 1, and 90 expects
        // 0.5.
        GameManager.instance.currentTime = played;
        Run(1);
        Assert.Equal(spawnTime, GameManager.instance.startSpawnTime);
    }

    [Fact]
    public void DrawnLineFollowsTheMouseAndKeepsItsCollider()
    {
        _menu.StartGame();
        Drag((0, 0), (0.5f, 1), (1, 1));
        var line = Find<LineRenderer>("Line0");
        Assert.Equal(new Vector3(0, 0, 0), line.GetPosition(0));
        Assert.Equal(new Vector3(1, 1, 0), line.GetPosition(1));
        // The edge collider's points are expected only a frame after the release.
        Run(1);
        Assert.Equal(new[] { new Vector2(0, 0), new Vector2(1, 1) }, Find<EdgeCollider2D>("Line0").points);
    }

    [Fact]
    public void LongDragFreezesAt18AndASecondStrokeMakesLine1()
    {
        _menu.StartGame();
        // The points step one unit along x, but the line's end stays at (2, 0). A second stroke
        // then makes Line1 and leaves Line0 as it was.
        Drag((0, 0), (1, 0), (2, 0), (3, 0), (4, 0));
        Assert.Equal(new Vector3(2, 0, 0), Find<LineRenderer>("Line0").GetPosition(1));
        Drag((5, 5), (5, 6));
        Assert.Equal(new Vector3(2, 0, 0), Find<LineRenderer>("Line0").GetPosition(1));
        Assert.Equal(new Vector3(5, 6, 0), Find<LineRenderer>("Line1").GetPosition(1));
    }

    [Fact]
    public void LineHitBySpiderJumpsAndGoesAfterOneAndAHalfSeconds()
    {
        _menu.StartGame();
        Drag((0, 0), (1, 0));
        Run(1);
        Touch(Spawn("Spider"), "Line0");
        Assert.Equal(new[] { "Jump" }, Sounds);
        // Counting from the touch, the line is still there after 84 frames (1.4 s) and gone after
        // 92 (about 1.53 s), which brackets 90 frames.
        Run(84);
        Assert.NotNull(Engine.Find("Line0"));
        Run(8);
        Assert.Null(Engine.Find("Line0"));
    }

    [Fact]
    public void SpiderInLiveCocoonScores()
    {
        // No StartGame here: Contact does not depend on time, so scoring works while the menu
        // still waits.
        var spider = Spawn("Spider");
        Touch(spider, "Cocoon2");
        Run(1);
        Assert.Equal("SCORE: 1", Find<TextMeshProUGUI>("scoreboard").text);
        Assert.Equal("HIGHSCORE: 0", Find<TextMeshProUGUI>("highscoreMenu").text);
        // The implicit bool is false once the spider is destroyed; Contact flushes destroys
        // itself.
        Assert.False(spider);
        Assert.NotNull(Engine.Find("Particles(Clone)"));
        Assert.Equal(new[] { "Spider" }, Sounds);
    }

    [Fact]
    public void SpiderOnDeadCocoonScoresNothing()
    {
        _menu.StartGame();
        Cocoon(1).health = 0;
        // One frame lets the cocoon take in its zero health before the spider arrives.
        Run(1);
        var spider = Spawn("Spider");
        Touch(spider, "Cocoon1");
        Assert.Equal(0, PointManager.pointInstance.currScore);
        Assert.Empty(Sounds);
        Assert.True(spider);
    }

    [Fact]
    public void LizardsHurtCocoonsUntilTheyTurnSolid()
    {
        _menu.StartGame();
        var lizard = Spawn("Lizard");
        Touch(lizard, "Cocoon0");
        Run(1);
        Assert.False(lizard);
        // The first hit takes health from 3, the starting value the restart test checks, down to
        // 2. After three hits the collider is no longer a trigger.
        Assert.Equal(2, Find<Animator>("Cocoon0").GetInteger("Health"));
        Assert.NotNull(Engine.Find("LizardEffect(Clone)"));
        Assert.Equal(new[] { "Lizard" }, Sounds);
        Touch(Spawn("Lizard"), "Cocoon0");
        Touch(Spawn("Lizard"), "Cocoon0");
        Run(1);
        Assert.False(Find<Collider2D>("Cocoon0").isTrigger);
    }

    [Fact]
    public void FourDeadCocoonsLoseOnceAndRaiseTheHighscore()
    {
        // The highscore starts at 0, so a score of 3 should raise GameManager.maxScore to 3.
        PointManager.pointInstance.currScore = 3;
        Lose();
        Run(60);
        Assert.True(PointManager.pointInstance.lose);
        Assert.False(SoundManager.instance._musicSource.isPlaying);
        Assert.Equal(new[] { "Lose" }, Sounds);
        Assert.True(Find<Animator>("LoseMenu").GetBool("Lose"));
        Assert.Equal(3, GameManager.instance.maxScore);
    }

    [Fact]
    public void HighscoreIsRaisedOnlyByAHigherScore()
    {
        PointManager.pointInstance.highscore = 5;
        PointManager.pointInstance.currScore = 2;
        Lose();
        Assert.Equal(5, PointManager.pointInstance.highscore);
        // A score below the highscore leaves maxScore untouched at 0.
        Assert.Equal(0, GameManager.instance.maxScore);
    }

    [Fact]
    public void CocoonsAreCountedInArrayOrder()
    {
        _menu.StartGame();
        for (int i = 1; i < 4; i++)
        {
            Cocoon(i).health = 0;
        }
        Run(10);
        Assert.False(PointManager.pointInstance.lose);
        // Cocoon 0 unblocks the count, which then takes one cocoon a frame.
        Cocoon(0).health = 0;
        // Three frames fall one cocoon short of four; the fourth frame completes the count.
        Run(3);
        Assert.False(PointManager.pointInstance.lose);
        Run(1);
        Assert.True(PointManager.pointInstance.lose);
    }

    [Fact]
    public void RestartKeepsHighscoreAndPaceAndRenewsTheRound()
    {
        var manager = GameManager.instance;
        PointManager.pointInstance.currScore = 4;
        Lose();
        // At 30 s the pace tier gives a spawn time of 1, which the restarted round keeps.
        manager.currentTime = 30;
        _menu.RestartGame();
        Run(2);
        Assert.Same(manager, GameManager.instance);
        Assert.True(SoundManager.instance);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("SCORE: 0", Find<TextMeshProUGUI>("scoreboard").text);
        Assert.Equal("HIGHSCORE: 4", Find<TextMeshProUGUI>("highscore").text);
        Assert.Equal(1f, manager.startSpawnTime);
        // A fresh cocoon's health of 3 shows that the round's objects were rebuilt, while
        // GameManager and SoundManager survived the reload.
        Assert.Equal(3, Cocoon(3).health);
    }

    [Fact]
    public void CreaturesLeavingTheViewAreDestroyed()
    {
        foreach (var creature in new[] { Spawn("Spider"), Spawn("Lizard") })
        {
            // BecameInvisible flushes destroys at once, so the creature tests false without a
            // frame.
            Engine.BecameInvisible(creature);
            Assert.False(creature);
        }
    }
}
