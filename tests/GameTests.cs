using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the jobs through the Level1 scene, driven by the stand-in's frames, input and contacts as
/// the start drives them.
/// </summary>
public class GameTests
{
    public GameTests()
    {
        PlayerPrefs.path = Path.GetTempFileName();
        Level1.Start();
    }

    static T Get<T>(string name) => Level1.Find(name).GetComponent<T>();

    [Fact]
    public void StartNodePathDotReachesItsListener()
    {
        Level1.Command("");
        Assert.True(Get<Button>("dot1").interactable);
        Assert.False(Get<Button>("dot2").interactable);
        Assert.Equal(1, PlayerPrefs.GetInt("_pd01"));
    }
}
