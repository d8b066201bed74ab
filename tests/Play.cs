using System;
using System.IO;
using admob;
using Heyzap;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as example/ does, on a reset engine with no ad ready, and plays the
/// player's actions in example/'s own words; what is printed is kept in output.
/// </summary>
public abstract class Play
{
    protected readonly StringWriter output = new StringWriter();

    protected Play()
    {
        Engine.Reset();
        Console.SetOut(output);
        HZIncentivizedAd.adReady = false;
        Advertisement.adReady = false;
        Admob.Instance().adReady = false;
        Admob.Instance().removedBanners.Clear();
    }

    protected static void Start(params string[] actions)
    {
        Player.Start();
        Do(actions);
    }

    protected static void Do(params string[] actions)
    {
        foreach (string action in actions)
        {
            Player.Do(action);
        }
    }

    protected static GameObject Find(string name)
    {
        return Player.Find(name);
    }

    protected static T Get<T>(string name)
    {
        return Find(name).GetComponent<T>();
    }
}
