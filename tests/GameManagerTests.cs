/*
 * Drives GameManager through level start, the countdown and its single time-out, success, failure
 * and the collision allowance. Each test builds a scene with the Host helpers, advances
 * fixed-length frames, then reads GlobalScript's static state and UI objects found by hierarchy
 * path.
 */
using BusSimulator;
using UnityEngine;
using Xunit;

public class GameManagerTests : Host
{
    [Fact]
    public void LevelStartPutsTheGameInGameAndATutorialNeverTimesOut()
    {
        // At index 4 with a zero limit, the tutorial flag is on and the time label off. Two
        // seconds later play goes on and the TouchWheel remains, so nothing timed out.
        var manager = Level(4, 0);
        Assert.Equal(GlobalScript.GameState.InGame, GlobalScript.gameState);
        Assert.True(GlobalScript.tutorialFlag);
        Assert.False(manager.timeLabel.enabled);
        Run(2);
        Assert.Equal(GlobalScript.GameState.InGame, GlobalScript.gameState);
        Assert.NotNull(GameObject.Find("TouchWheel"));
    }

    [Fact]
    public void TimerCountsDownThenTimesOutOnceInTheAirplaneLevel()
    {
        var level = AirplaneLevel.Build(61);
        Engine.Frame(0.5f);
        Assert.False(GlobalScript.tutorialFlag);
        // The first frame takes 0.5 s off 61, leaving 60.5 s, shown as minutes, seconds and
        // hundredths: 01:00:50.
        Assert.Equal("01:00:50", level.manager.timeLabel.text);
        Engine.Frame(60.5f);
        Assert.Equal("00:00:00", level.manager.timeLabel.text);
        Assert.Equal(GlobalScript.GameState.InGame, GlobalScript.gameState);

        // Failure comes on the frame after the clock reaches zero, not on that frame.
        Engine.Frame(0.02f);
        var reason = GameObject.Find("UI Root/Camera/LevelFailed/Texture/ReferenceLabel").GetComponent<UILabel>();
        Assert.Equal("Time Out!", reason.text);
        AssertFailed("timed out");
        Assert.False(level.plane.GetComponent<RadarSystem>().enabled);
        reason.text = "";
        Run(1);
        Assert.Equal("", reason.text);
    }

    [Fact]
    public void SuccessAdvancesTheLevelOnceAndTheSavedMaximumOnlyRises()
    {
        var level = Airplane();
        // Two success calls from level 4 advance it to 5 only once, and the saved maximum of 2
        // rises to 5.
        GlobalScript.currentLevel = 4;
        GlobalScript.SetMaxLevelNo(2);
        level.manager.LevelSuccess();
        level.manager.LevelSuccess();
        Assert.Equal(5, GlobalScript.currentLevel);
        Assert.Equal(5, GlobalScript.GetMaxLevelNo());
        Run(2);
        Assert.Equal(Vector3.zero, GameObject.Find("LevelSuccess").transform.localPosition);
        Assert.Equal(0, Time.timeScale);
        Assert.False(level.manager.HandlerObj.activeSelf);
        Assert.False(level.manager.ControllerObj.activeSelf);
        Assert.False(level.plane.GetComponent<RadarSystem>().enabled);

        // currentLevel is static and Host does not reset it, so it goes on from 5 to 6. The
        // maximum of 9 stays because 6 is lower.
        level = Airplane();
        GlobalScript.SetMaxLevelNo(9);
        level.manager.LevelSuccess();
        Assert.Equal(6, GlobalScript.currentLevel);
        Assert.Equal(9, GlobalScript.GetMaxLevelNo());
    }

    [Fact]
    public void FailureShowsThePanelFreezesAndHidesTheControls()
    {
        var level = Airplane();
        level.manager.FailedBehaviour();
        AssertFailed("failed");
        Assert.False(level.plane.GetComponent<RadarSystem>().enabled);
        Run(2);
        Assert.Equal(Vector3.zero, GameObject.Find("UI Root/Camera/LevelFailed").transform.localPosition);

        Level(3).FailedBehaviour();
        AssertFailed("failed");
        Assert.Null(GameObject.Find("TouchWheel"));
        Assert.False(GameObject.Find("Truck").GetComponent<RadarSystem>().enabled);
    }

    [Fact]
    public void TheLastCollisionAllowanceFailsTheLevel()
    {
        var manager = Level(3);
        // With an allowance of 2, the first collision leaves play running and the second fails the
        // level.
        manager.collisionEnterNum = 2;
        manager.OnCollisionReceive();
        Assert.Equal(GlobalScript.GameState.InGame, GlobalScript.gameState);
        manager.OnCollisionReceive();
        AssertFailed("out of collisions");
        Assert.Null(GameObject.Find("TouchWheel"));
        Assert.False(GameObject.Find("Truck").GetComponent<RadarSystem>().enabled);
    }
}
