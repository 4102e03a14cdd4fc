using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using com.think.messages;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Opens the example's prefabs as the engine would, and closes them after each test; the engine and
/// the server stand-in are shared, so tests run one at a time, each after the game has run a while.
/// </summary>
public abstract class Play : IDisposable
{
    private readonly List<GameObject> opened = new List<GameObject>();

    protected Play()
    {
        Engine.Run(0.2f);
        GameServer.Received.Clear();
    }

    protected T Open<T>(GameObject prefab) where T : Component
    {
        T screen = Prefabs.Open<T>(prefab);
        opened.Add(screen.gameObject);
        Engine.Run(0);
        return screen;
    }

    protected static byte[] Doors()
    {
        return GameServer.Received.OfType<DoorsRequest>().Select(r => r.Type).ToArray();
    }


    public void Dispose()
    {
        if (ExclusiveLevelSelect.Instance) opened.Add(ExclusiveLevelSelect.Instance.gameObject);
        foreach (GameObject go in opened) Object.DestroyImmediate(go);
    }
}
