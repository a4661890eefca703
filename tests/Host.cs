using System;
using BusSimulator;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What the tests share: each starts as a fresh run would, after the menus; frames go by at 50 a
/// second.
/// </summary>
public abstract class Host
{
    protected Host()
    {
        Time.timeScale = 1;
        AudioListener.volume = 1;
        GlobalScript.gameState = GlobalScript.GameState.Menu;
        GlobalScript.brakeState = false;
        PlaneController.speed = 0;
        Input.SetAxis("Horizontal", 0);
        Input.SetAxis("Vertical", 0);
    }

    protected static void Run(float seconds)
    {
        for (int frame = 0; frame < Math.Round(seconds * 50); frame++)
            Engine.Frame(0.02f);
    }

    // A level other than the airplane's, with its TouchWheel, and at index 3 the Truck.
    protected static GameManager Level(int index, float timeLimit = 300)
    {
        Application.LoadLevel(index);
        var manager = AirplaneLevel.BuildManager(timeLimit);
        new GameObject("TouchWheel");
        if (index == 3)
            new GameObject("Truck").AddComponent<RadarSystem>();
        Run(0.02f);
        return manager;
    }

    protected static AirplaneLevel Airplane()
    {
        var level = AirplaneLevel.Build(300);
        Run(0.02f);
        return level;
    }

    protected static void AssertFailed(string reason)
    {
        Assert.True(GameObject.Find("UI Root/Camera/LevelFailed").GetComponent<SpringPanel>().enabled, reason);
        Assert.Null(GameObject.Find("UI Root/Camera/Panel"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal(GlobalScript.GameState.Other, GlobalScript.gameState);
    }
}
