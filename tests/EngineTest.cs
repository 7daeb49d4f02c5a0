using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The engine's objects, scenes and input are static, as in the engine, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test with nothing held and takes the objects it made away after it.
/// </summary>
public abstract class EngineTest : IDisposable
{
    private readonly List<GameObject> _made = new List<GameObject>();

    protected EngineTest()
    {
        Input.SetFrame(new KeyCode[0], null);
    }

    protected GameObject[] Track(params GameObject[] objects)
    {
        _made.AddRange(objects);
        return objects;
    }

    public virtual void Dispose()
    {
        foreach (var made in _made)
            UnityEngine.Object.Destroy(made);
        EngineLoop.RunFrame();
    }
}
