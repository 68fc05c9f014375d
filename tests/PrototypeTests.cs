/*
 * Tests that drive the prototype scene only through Prototype.Step lines, then check the engine's
 * live objects by name, their positions and states, and the texts the scripts write. Each test
 * starts from a scene built anew by the constructor. Frames are counted exactly, so the counts in
 * the waits and asserts depend on the stub engine's order: scripts made during a frame get their
 * first Start and Update only on the next frame, and destroyed objects leave the live list at the
 * end of the frame that destroyed them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's stand-in is one static scene, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PrototypeTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so every test reloads the scene and begins with
    /// nothing pressed.
    /// </summary>
    public PrototypeTests() => Prototype.Start();

    static void Run(params string[] lines)
    {
        foreach (var line in lines) Prototype.Step(line);
    }

    /// <summary>
    /// Unlike GameObject.Find, this also returns inactive objects, which the asserts on hidden
    /// segments and HP icons need.
    /// </summary>
    static List<GameObject> Live(string name) => Engine.Objects.Where(o => o.name == name).ToList();

    /// <summary>
    /// Goes through GameObject.Find, so the named object must be active.
    /// </summary>
    static string TextOf(string name) => GameObject.Find(name).GetComponent<Text>().text;

    [Fact]
    public void DragLaysTrailAndReleaseSlashes()
    {
        // One frame pressed at a point, then one pressed at a point up and to the right, lays a
        // trail of segments along the drag.
        Run("mouse 200 200", "mouse 600 600");
        var segments = Live("Line(Clone)");
        Assert.Equal(5, segments.Count);
        // Each segment's z angle must equal the direction of the step from the one before, which
        // for this up-right drag lies between 30 and 60 degrees.
        for (int i = 1; i < segments.Count; i++)
        {
            var step = (Vector2)(segments[i].transform.position - segments[i - 1].transform.position);
            Assert.Equal(0.16f, Vector2.Distance(Vector2.zero, step), 3);
            Assert.Equal(Mathf.Atan2(step.y, step.x) * Mathf.Rad2Deg, segments[i].transform.rotation.eulerAngles.z, 3);
            Assert.InRange(segments[i].transform.rotation.eulerAngles.z, 30f, 60f);
        }

        // Two more held frames at the same point, then a frame with nothing pressed, which is the
        // release.
        Run("mouse 600 600", "mouse 600 600", "");
        segments = Live("Line(Clone)");
        Assert.Equal(13, segments.Count);
        Assert.All(segments, s => Assert.False(s.activeSelf));
        var slashes = Live("Sakura(Clone)");
        // After the release every segment is hidden, and the slashes sit on segments 0, 5 and 10,
        // in that order.
        Assert.Equal(new[] { 0, 5, 10 }.Select(i => segments[i].transform.position), slashes.Select(s => s.transform.position));

        // The slashes outlive eight more frames and are gone after the ninth.
        Run("wait 8");
        Assert.Equal(3, Live("Sakura(Clone)").Count);
        Run("");
        Assert.Empty(Live("Sakura(Clone)"));
    }

    [Fact]
    public void ClickFiresBurstAtCursorUntilItsAnimationEnds()
    {
        // Pressing alone makes no burst; it appears on the release frame.
        Run("mouse 800 500");
        Assert.Empty(Live("Zyuu(Clone)"));
        Run("");
        var burst = Assert.Single(Live("Zyuu(Clone)"));
        // With orthographicSize 5 a screen pixel is 10/720 world units, so (800, 500) lands about
        // 2.22 right of and 1.94 above the camera; the camera's z of -10 carries into the point,
        // so the assert compares with z set to 0.
        var cursor = Camera.main.ScreenToWorldPoint(new Vector3(800, 500, 0));
        Assert.Equal(new Vector3(cursor.x, cursor.y, 0), burst.transform.position);

        // The burst is made during a frame, so its Animator first updates on the next one; 19
        // waits leave it one Update short of clipFrames 20, and the following frame reaches 20.
        Run("wait 19");
        Assert.Single(Live("Zyuu(Clone)"));
        Run("");
        Assert.Empty(Live("Zyuu(Clone)"));
    }

    [Fact]
    public void TouchIsReadAsTapOrSwipe()
    {
        // A move of (6, 8), 10 pixels, must read as a tap, and a move of 11 pixels along x as a
        // swipe.
        Run("touch 100 100", "touch 106 108", "");
        Assert.EndsWith("タップです", TextOf("InputText"));
        Run("touch 100 100", "touch 111 100", "");
        Assert.EndsWith("スワイプです", TextOf("InputText"));
    }

    [Fact]
    public void RetryBuildsTheSceneAnew()
    {
        var player = GameObject.Find("Player");
        Run("mouse 200 360", "mouse 400 360", "", "retry");
        Assert.NotSame(player, GameObject.Find("Player"));
        Assert.Empty(Live("Sakura(Clone)"));
        Assert.Empty(Live("Line(Clone)"));
        Assert.Equal(new Vector3(0, 0, 0), GameObject.Find("Player").transform.position);
    }

    /// <summary>
    /// Exactly one ground or stage tile may be live at any time.
    /// </summary>
    static GameObject Tile() => Assert.Single(Engine.Objects, o => o.name == "Ground" || o.name.StartsWith("Stage"));

    static GameObject NextEnemy()
    {
        // Plays up to 200 empty frames until an enemy copy is live.
        for (int i = 0; i < 200 && !Live("Enemy(Clone)").Any(); i++) Run("");
        return Live("Enemy(Clone)").Single();
    }

    /// <summary>
    /// Presses at the object's screen point, then drags by dragX pixels (none for a click) and releases.
    /// </summary>
    static void Hit(GameObject target, int dragX)
    {
        // Inverts ScreenToWorldPoint: 720 pixels span 10 world units, so there are 72 pixels per
        // unit about the centre (640, 360); a target 2 units right of the camera gives x = 784.
        // The int cast truncates.
        var at = target.transform.position - Camera.main.transform.position;
        int x = (int)(640 + at.x * 72), y = (int)(360 + at.y * 72);
        // Press, drag, release, then one more frame so whatever the release spawned can act.
        Run($"mouse {x} {y}", $"mouse {x + dragX} {y}", "", "");
    }

    [Fact]
    public void GroundTilesFollowTheRunner()
    {
        // Ground stays the only tile for 21 frames; two frames later a Stage2 copy stands at x 8,
        // and 40 frames after that a Stage1 copy at x 16.
        Run("wait 21");
        Assert.Equal("Ground", Tile().name);
        Run("wait 2");
        Assert.Equal(("Stage2(Clone)", 8f), (Tile().name, Tile().transform.position.x));
        Run("wait 40");
        Assert.Equal(("Stage1(Clone)", 16f), (Tile().name, Tile().transform.position.x));
    }

    [Fact]
    public void EnemyComesEveryThreeSecondsAndChasesThePlayer()
    {
        // 179 frames at 1/60 s each make no enemy, so the first arrives with the 180th frame,
        // three seconds in.
        Run("wait 179");
        Assert.Equal("0", TextOf("EnemyCountText"));
        var enemy = NextEnemy();
        Assert.Equal("1", TextOf("EnemyCountText"));
        var before = enemy.transform.position;
        var player = GameObject.Find("Player").transform.position;
        Assert.InRange(player.x, 35.9f, 36.3f);
        var toPlayer = player - before;
        // The enemy appears 8 units ahead of the player in x and then moves 0.1 per frame straight
        // toward it.
        Assert.Equal(-8f, toPlayer.x, 3);
        Run("");
        var step = enemy.transform.position - before;
        Assert.Equal(0.1f, Vector2.Distance(Vector2.zero, step), 4);
        Assert.Equal(Mathf.Atan2(toPlayer.y, toPlayer.x), Mathf.Atan2(step.y, step.x), 3);
    }

    [Fact]
    public void SlashDestroysEnemyAndItLeavesTheList()
    {
        Hit(NextEnemy(), 100);
        Assert.Empty(Live("Enemy(Clone)"));
        Assert.Equal("0", TextOf("EnemyCountText"));
    }

    [Fact]
    public void EachEnemyContactCostsAnHpIconAndTheThirdEndsTheGame()
    {
        // By frame 220 the first enemy has reached the player and been removed, hiding only the
        // HP3 icon.
        Run("wait 220");
        Assert.Empty(Live("Enemy(Clone)"));
        Assert.Equal(new[] { true, true, false }, new[] { "HP1", "HP2", "HP3" }.Select(n => Live(n).Single().activeSelf));
        Assert.Equal("", TextOf("DebugText"));
        // After 400 more frames all three icons are gone, the player sprite is fully transparent
        // and the game is over.
        Run("wait 400");
        Assert.Equal(0, GameObject.Find("Player").GetComponent<Player>().playerHP);
        Assert.Equal("GameOver", TextOf("DebugText"));
        Assert.Equal(Color.clear, GameObject.Find("Player").GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void GameIsOverOnceAllTenEnemiesHaveComeAndGone()
    {
        // A click with no drag removes each of the ten enemies, so the game ends with all three HP
        // left.
        for (int i = 0; i < 10; i++)
        {
            Assert.Equal("", TextOf("DebugText"));
            Hit(NextEnemy(), 0);
            Assert.Empty(Live("Enemy(Clone)"));
        }
        Assert.Equal("GameOver", TextOf("DebugText"));
        Assert.Equal(3, GameObject.Find("Player").GetComponent<Player>().playerHP);
        Run("wait 400");
        Assert.Empty(Live("Enemy(Clone)"));
    }
}
