/*
 * Builds a tiny level holding only the component under test, then advances time in steps and
 * checks its values: a touch button's input ramp and press scale, a floating text's rise and fade,
 * and a timed removal.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The scripts that need no game level, each in a level of its own.</summary>
public class StandaloneTests : GameTest
{
    /// <summary>
    /// Registers build as level 99 and loads it, so the scene holds just what build creates.
    /// </summary>
    static void Scene(Action build)
    {
        Engine.RegisterLevel(99, "Test", build);
        Engine.Load(99);
    }

    [Fact]
    public void TouchButtonRampsWhilePressedAndStaysWithinZeroToOne()
    {
        Scene(() => new GameObject("Gaz", typeof(RectTransform), typeof(RCCUIController)));
        var button = GameObject.Find("Gaz").GetComponent<RCCUIController>();

        Do("down Gaz", "run 0.2");
        // 0.2 s of pressing gives about 0.6, a rise of roughly 3 per second, and the button
        // shrinks to 0.9 while held.
        Assert.InRange(button.input, 0.55f, 0.65f);
        Assert.Equal(0.9f, ((RectTransform)button.transform).localScale.x, 3);
        Do("run 1");
        Assert.Equal(1f, button.input);

        Do("up Gaz", "run 0.1");
        // Released, input falls at about the same rate: 1 minus 0.1 s × 3 ≈ 0.7, reaching 0 within
        // a second.
        Assert.InRange(button.input, 0.65f, 0.75f);
        Assert.Equal(1f, ((RectTransform)button.transform).localScale.x);
        Do("run 1");
        Assert.Equal(0f, button.input);
    }

    [Fact]
    public void FloatingTextRisesUnderTheCanvasFadesAndGoes()
    {
        Scene(() =>
        {
            var canvas = new GameObject("Canvas", typeof(RectTransform));
            var manager = new GameObject("Texts", typeof(CombatTextManager)).GetComponent<CombatTextManager>();
            // Marked as a prefab so only the copy CreateText makes, named "Text(Clone)", is found
            // among the scene objects.
            manager.textPrefab = new GameObject("Text", typeof(RectTransform), typeof(Text), typeof(CombactText)) { isPrefab = true };
            manager.canvasTransform = (RectTransform)canvas.transform;
            manager.speed = 60;
            manager.direction = new Vector3(0, 1, 0);
            manager.fadeTime = 1;
        });

        CombatTextManager.Instance.CreateText(new Vector3(500, 500, 0), "$100", Color.red);
        GameObject text = Engine.Objects.Single(g => g.name == "Text(Clone)");
        Assert.Equal("Canvas", text.transform.parent.name);
        Assert.Equal("$100", text.GetComponent<Text>().text);

        Do("run 0.5");
        // Speed 60 for 0.5 s moves y from 500 to about 530; red keeps green at 0, and alpha is
        // near half at the midpoint of fadeTime 1.
        Assert.InRange(text.transform.position.y, 525, 535);
        Assert.Equal(0f, text.GetComponent<Text>().color.g);
        Assert.InRange(text.GetComponent<Text>().color.a, 0.4f, 0.6f);
        Do("run 0.6");
        Assert.True(text == null);
    }

    [Fact]
    public void TimedRemovalWaitsItsSeconds()
    {
        Scene(() => new GameObject("Gone", typeof(DestroyGameobject)).GetComponent<DestroyGameobject>().destroySaniye = 1);

        Do("run 0.9");
        Assert.NotNull(GameObject.Find("Gone"));
        Do("run 0.2");
        Assert.Null(GameObject.Find("Gone"));
    }
}
