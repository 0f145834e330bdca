using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scenes as a player would: frames, clicks and keys.
/// </summary>
static class Play
{
    public static void Menu()
    {
        Scenes.Register();
        Engine.Start(0);
        Run(0.1f);
    }

    public static void Game(int grade)
    {
        Menu();
        Click("Grade " + grade);
        Click("Play", 0.5f);
        Run(0.1f);
        Assert.Equal("Game Scene", Engine.SceneName);
    }

    public static void Run(float seconds)
    {
        for (float t = 0; t < seconds - 0.001f; t += Engine.FrameTime)
            Engine.Frame();
    }

    public static void RunUntil(Func<bool> done, float seconds)
    {
        for (float t = 0; !done(); t += Engine.FrameTime)
        {
            Assert.True(t < seconds, "timed out");
            Engine.Frame();
        }
    }

    public static GameObject Find(string name) { return Engine.Objects.First(g => g.name == name); }

    public static void Click(string name, float after = 0.1f) { Click(Find(name), after); }

    public static void Click(GameObject target, float after = 0.1f)
    {
        Engine.Click(target);
        Run(after);
    }

    public static void Point(string name)
    {
        Engine.Point(Find(name));
        Run(0.1f);
    }

    public static void Key(KeyCode key)
    {
        Engine.Press(key);
        Engine.Frame();
    }

    public static string Texture(string name) { return Find(name).guiTexture.texture.name; }

    // The digits and symbols shown for a tag, left to right.
    public static string Shown(string tag)
    {
        return string.Concat(GameObject.FindGameObjectsWithTag(tag).Where(g => g.guiTexture.enabled)
            .OrderBy(g => g.transform.position.x).Select(g => g.guiTexture.texture.name.Replace("digit ", "")));
    }

    // The number a fly carries, read from the digit sprites beside it.
    public static int Carried(Insect insect)
    {
        return int.Parse(string.Concat(insect.m_insectNumber.m_movingNumbers.Select(n => n.GetComponent<SpriteRenderer>().sprite.name.Replace("digit ", ""))));
    }
}
