using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A new launch of the game with its own data folder, driven by typed lines.</summary>
public abstract class Scene : IDisposable
{
    protected readonly string data = Path.Combine(Path.GetTempPath(), "chess3d-test-" + Guid.NewGuid().ToString("N"));

    protected Scene() => Launch();

    public void Dispose()
    {
        if (Directory.Exists(data))
            Directory.Delete(data, true);
    }

    protected void Launch()
    {
        Application.persistentDataPath = data;
        Host.Build();
    }

    protected void Type(params string[] lines)
    {
        foreach (string line in lines)
            Assert.Equal("", Host.Do(line));
    }

    /// <summary>The shown row of a rank: the 3D board, then the 2D board.</summary>
    protected static string Rank(int rank) =>
        Host.Show().Split('\n').First(l => l.StartsWith(rank + "  ")).Substring(3).Replace(" ", "");

    protected static string Shown(string heading) =>
        Host.Show().Split('\n').First(l => l.StartsWith(heading + ":")).Substring(heading.Length + 1).Trim();
}
