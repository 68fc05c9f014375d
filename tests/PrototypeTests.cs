using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's stand-in is one static scene, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PrototypeTests
{
    public PrototypeTests() => Prototype.Start();

    static void Run(params string[] lines)
    {
        foreach (var line in lines) Prototype.Step(line);
    }

    static List<GameObject> Live(string name) => Engine.Objects.Where(o => o.name == name).ToList();

    static string TextOf(string name) => GameObject.Find(name).GetComponent<Text>().text;

    [Fact]
    public void DragLaysTrailAndReleaseSlashes()
    {
        Run("mouse 200 200", "mouse 600 600");
        var segments = Live("Line(Clone)");
        Assert.Equal(5, segments.Count);
        for (int i = 1; i < segments.Count; i++)
        {
            var step = (Vector2)(segments[i].transform.position - segments[i - 1].transform.position);
            Assert.Equal(0.16f, Vector2.Distance(Vector2.zero, step), 3);
            Assert.Equal(Mathf.Atan2(step.y, step.x) * Mathf.Rad2Deg, segments[i].transform.rotation.eulerAngles.z, 3);
            Assert.InRange(segments[i].transform.rotation.eulerAngles.z, 30f, 60f);
        }

        Run("mouse 600 600", "mouse 600 600", "");
        segments = Live("Line(Clone)");
        Assert.Equal(13, segments.Count);
        Assert.All(segments, s => Assert.False(s.activeSelf));
        var slashes = Live("Sakura(Clone)");
        Assert.Equal(new[] { 0, 5, 10 }.Select(i => segments[i].transform.position), slashes.Select(s => s.transform.position));

        Run("wait 8");
        Assert.Equal(3, Live("Sakura(Clone)").Count);
        Run("");
        Assert.Empty(Live("Sakura(Clone)"));
    }

    [Fact]
    public void ClickFiresBurstAtCursorUntilItsAnimationEnds()
    {
        Run("mouse 800 500");
        Assert.Empty(Live("Zyuu(Clone)"));
        Run("");
        var burst = Assert.Single(Live("Zyuu(Clone)"));
        var cursor = Camera.main.ScreenToWorldPoint(new Vector3(800, 500, 0));
        Assert.Equal(new Vector3(cursor.x, cursor.y, 0), burst.transform.position);

        Run("wait 19");
        Assert.Single(Live("Zyuu(Clone)"));
        Run("");
        Assert.Empty(Live("Zyuu(Clone)"));
    }

    [Fact]
    public void TouchIsReadAsTapOrSwipe()
    {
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
}
