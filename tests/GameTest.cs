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

    protected static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
}
