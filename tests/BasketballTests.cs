using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BasketballTests : Game
{
    /// <summary>Enters 篮球 at level 1 and presses the tips' start button, which starts the clock.</summary>
    static CountdownCtrl StartRound()
    {
        Random.InitState(7);
        Load("篮球");
        Assert.True(Host.Click("TipsStart"));
        return Find("CountDown").GetComponent<CountdownCtrl>();
    }

    /// <summary>
    /// Flicks the waiting ball so that it comes down, from up to 2 units above, past the rim's
    /// height dx from the rim's centre (0: through the middle; -0.6: grazing the left rim end; far
    /// off: a miss), and waits until the ball is gone. Moving hoops get misses, for a new hoop.
    /// </summary>
    static void Shoot(float dx)
    {
        Transform hoop;
        while (Moving(hoop = Object.FindObjectOfType<BasketMove>().transform)) Fly(hoop, 3);
        Fly(hoop, dx);
    }

    static bool Moving(Transform hoop)
    {
        Vector3 p = hoop.position;
        Host.Step();
        return hoop.position != p;
    }

    /// <summary>Velocity = drag x 3 (BallCtrl's power); one physics step a frame.</summary>
    static void Fly(Transform hoop, float dx)
    {
        var ball = Object.FindObjectOfType<BallCtrl>().transform;
        Vector3 d = hoop.position + new Vector3(dx, 0) - ball.position;
        float g = 9.81f, dt = Time.FrameStep, h = Mathf.Clamp(10.5f - d.y, 0.5f, 2f);
        int n = Mathf.RoundToInt((Mathf.Sqrt(2 * g * (d.y + h)) + Mathf.Sqrt(2 * g * h)) / g / dt);
        var v = new Vector2(d.x, d.y + g * dt * dt * n * (n + 1) / 2) / (n * dt);
        Host.Down(0, -6);
        Host.Move(v.x / 3, -6 + v.y / 3);
        Host.Up();
        for (int i = 0; i < 200 && ball; i++) Host.Step();
        Host.Step();
    }

    static string Text(string name) => Find(name).GetComponent<Text>().text;

    [Fact]
    public void AShotThroughTheHoopRaisesTheScoreAndAMissDoesNot()
    {
        StartRound();
        Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
        Shoot(2.5f);
        Assert.Equal("0", Text("CurScore"));
        Shoot(-0.6f);
        Assert.Equal("1", Text("CurScore"));
    }

    [Fact]
    public void ACleanShotAddsTwoSeconds()
    {
        var clock = StartRound();
        int before = -1, after = -1;
        MessageCenter.MsgHandler onClean = m => { before = int.Parse(Text("Time")); after = clock.TotalTime; };
        MessageCenter.AddMsgListener("CleanShot", onClean);
        Shoot(0);
        MessageCenter.RemoveMsgListener("CleanShot", onClean);
        Assert.Equal(before + 2, after);
        Assert.Equal("1", Text("CurScore"));
    }

    [Fact]
    public void ReachingTheGoalWithACleanShotSavesTheNextLevelAndReloads()
    {
        StartRound();
        for (int i = 0; i < 4; i++) Shoot(-0.6f);
        Shoot(0);
        Assert.Equal("5", Text("CurScore"));
        Assert.Equal(2, PlayerPrefs.GetInt("CurLevel"));
        Assert.True(Find("Victory").activeSelf);
        MessageCenter.DispatchMessage("Score"); // a ball still in flight
        Assert.Equal(2, PlayerPrefs.GetInt("CurLevel"));
        Host.Wait(4.5f);
        Assert.Equal("2", Text("CurLevel"));
        Assert.Equal("0", Text("CurScore"));
    }

    [Fact]
    public void AfterTheVideoTheRoundGoesOnWithThirtySeconds()
    {
        var clock = StartRound();
        Host.Wait(60.2f);
        Assert.True(Find("ContinueUI").activeSelf);
        Host.Wait(1);
        Assert.True(Host.Click("VideoYes"));
        Assert.True(Logged("[android] ShowVideoAD"));
        Assert.True(Host.Send("WatchVideoContinue", "AfterVideoBasketBall"));
        for (int i = 0; i < 120 && clock.TotalTime == 0; i++) Host.Step();
        Assert.Equal(30, clock.TotalTime);
        Shoot(-0.6f);
        Assert.Equal("1", Text("CurScore"));
    }

    [Fact]
    public void AFailedVideoFailsTheRound()
    {
        StartRound();
        Host.Wait(61.2f);
        Assert.True(Host.Send("WatchVideoContinue", "FailVideoBasketBall"));
        Assert.True(Find("Defeat").activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("CurLevel"));
    }

    [Fact]
    public void TheAKeyFinishesTheLevel()
    {
        StartRound();
        Host.Key(KeyCode.A);
        Assert.Equal(2, PlayerPrefs.GetInt("CurLevel"));
        Assert.True(Find("PsCanvas").activeSelf);
        Host.Wait(5.5f);
        Assert.Equal("2", Text("CurLevel"));
    }
}
