using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty stand-in world, with its own save folder and a seeded Random.
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// A new folder per instance keeps saves from one test out of the next.
    /// </summary>
    protected readonly string saveFolder = Path.Combine(Path.GetTempPath(), "tmg-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        // This points the persistent data path at that folder.
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", saveFolder);
        Host.Reset();
        UnityEngine.Random.InitState(7);
    }

    public void Dispose()
    {
        Host.Reset();
        if (Directory.Exists(saveFolder)) Directory.Delete(saveFolder, true);
    }
}
