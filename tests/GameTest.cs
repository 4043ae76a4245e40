// Test base: every test starts from a fresh engine stand-in with the start's scenes and prefabs.
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected GameTest()
    {
        Engine.Reset();
        LevelSetup.p1_prefab = null;
        LevelSetup.p2_prefab = null;
        LevelSetup.m_multiplayer = false;
        Scenes.Register();
    }

    public void Dispose() { Engine.Reset(); }

    /// <summary>The diner stage with both fighters human, as the menu sets up multiplayer, run past its 3 s start.</summary>
    protected static void StartTwoHumanFight(float seconds = 3.2f)
    {
        Engine.LoadScene("Dinerstage_PC");
        var level = Find<Level>("Level");
        LevelSetup.p1_prefab = level.player1Character;
        LevelSetup.p2_prefab = level.player2Character;
        LevelSetup.m_multiplayer = true;
        Engine.LoadScene("Dinerstage_PC");
        Engine.Run(seconds);
    }

    /// <summary>The clip a fighter's Body plays now, or null.</summary>
    protected static string Playing(GameObject g) => g.transform.Find("Body").animation.playing?.name;

    protected static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
}
