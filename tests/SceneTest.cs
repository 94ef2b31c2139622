// Base of the tests: each test starts on an empty scene, a fresh clock and its own PlayerPrefs file,
// and runs alone (the engine stand-in has one scene).
using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest : IDisposable
{
    protected SceneTest()
    {
        FrameDriver.Reset();
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "survival-test-" + Guid.NewGuid().ToString("N") + ".prefs");
        UnityEngine.Random.InitState(1);
    }

    public void Dispose()
    {
        FrameDriver.Reset();
        File.Delete(PlayerPrefs.path);
    }

    // The game scene as the start builds it, after its first frame.
    protected static GameController StartGame()
    {
        GameScene.Build();
        FrameDriver.Step();
        return GameController.Instance;
    }
}
