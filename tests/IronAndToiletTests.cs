/*
 * Plays the ironing-and-folding and toilet-cleaning levels with scripted pointer input. Swipe and
 * Drag turn coordinates into press, move and release steps, and Fold and Rub replay the gestures
 * each stage expects. Each test enters through 入口 so that the end animation object exists. Each
 * then waits long enough for every stage's transition before checking what is shown or logged. The
 * tests also check that wrong-way gestures and repeated points change nothing, and that the toilet
 * level restores the physics step when it finishes or is left.
 */
using UnityEngine;
using Xunit;

public class IronAndToiletTests : Game
{
    /// <summary>
    /// Swipe always starts at the origin and moves by (x, y) over 0.3 s.
    /// </summary>
    static void Swipe(float x, float y) { Host.Down(0, 0); Host.Move(x, y, 0.3f); Host.Up(); }

    /// <summary>Drags what rests at (x, y) along the given points, then lets go.</summary>
    static void Drag(float x, float y, params float[] path)
    {
        Host.Down(x, y);
        // path holds x, y pairs, each reached in a 0.5 s move; a trailing odd value is skipped.
        for (int i = 0; i + 1 < path.Length; i += 2) Host.Move(path[i], path[i + 1], 0.5f);
        Host.Up();
    }

    static void IronAll()
    {
        for (int i = 0; i < 3; i++) { Drag(2, -4, -2, 1, 2, 1, 2, -1, -2, -1); Host.Wait(4.5f); }
        Host.Wait(3);
    }

    /// <summary>
    /// Fold's steps are right, then left, then up.
    /// </summary>
    static void Fold() { Swipe(2, 0); Swipe(-2, 0); Swipe(0, 2); }

    [Fact]
    public void IroningThreeClothesThenFoldingThreeEndsTheLevel()
    {
        Enter("烫叠衣服");
        // The iron is picked up at (2, −4) and led through the four corners (−2, 1), (2, 1), (2,
        // −1) and (−2, −1).
        Drag(2, -4, -2, 1, 2, 1, 2, -1, -2, -1);
        Host.Wait(1);
        // Once released, the iron goes back to where it was picked up, at depth −1.
        Assert.Equal(new Vector3(2, -4, -1), Find("Iron").transform.position);
        // One pass over the cloth sounds 10 times, once for each collision point it touched.
        Assert.Equal(10, Host.Lines.FindAll(l => l == "熨斗碰到碰撞点音效").Count);
        Host.Wait(3.5f);
        Assert.Null(Find("Clothe0"));
        Assert.True(Find("Clothe1").activeSelf);
        for (int i = 1; i < 3; i++) { Drag(2, -4, -2, 1, 2, 1, 2, -1, -2, -1); Host.Wait(4.5f); }
        Host.Wait(3);
        for (int i = 0; i < 3; i++) { Fold(); Host.Wait(4.5f); }
        Assert.NotNull(Find("GameEnd_烫叠衣服(Clone)"));
    }

    [Fact]
    public void PointsCountOnceAndAFoldGestureInTheWrongDirectionFoldsNothing()
    {
        Enter("烫叠衣服");
        // Two passes along the top row sound only 5 times in all, so a point already hit does not
        // count again; the cloth stays.
        Drag(2, -4, -2.8f, -4, -2.8f, 1, 2.8f, 1, 2.8f, -4); // the top row only
        Host.Wait(1);
        Drag(2, -4, -2.8f, -4, -2.8f, 1, 2.8f, 1, 2.8f, -4);
        Host.Wait(5);
        Assert.Equal(5, Host.Lines.FindAll(l => l == "熨斗碰到碰撞点音效").Count);
        Assert.True(Find("Clothe0").activeSelf);
        // This drag covers only the remaining lower points, which finishes the first cloth.
        Drag(2, -4, 2, -1, -2, -1);
        Host.Wait(4.5f);
        Assert.Null(Find("Clothe0"));
        for (int i = 1; i < 3; i++) { Drag(2, -4, -2, 1, 2, 1, 2, -1, -2, -1); Host.Wait(4.5f); }
        Host.Wait(3);
        Swipe(-2, 0); Swipe(0, 2); Swipe(0, -2);
        // The press goes right and then left, but it advances at most one step. The following up
        // swipe is therefore still out of order and folds nothing.
        Host.Down(0, 0); Host.Move(2, 0, 0.3f); Host.Move(-2, 0, 0.5f); Host.Up(); // one step a press
        Swipe(0, 2);
        Host.Wait(3);
        Assert.False(Logged("下一件"));
        Assert.Equal(0, Find("DieClothe0").transform.position.x);
        // Left and then up finish the right, left, up sequence that the earlier press began, and
        // the next cloth is called.
        Swipe(-2, 0);
        Swipe(0, 2);
        Assert.True(Logged("下一件"));
    }

    static void Rub() => Drag(2, -4, -1, 0, 1, 0, 1, -1, -1, -1, -1, -2, 1, -2);

    /// <summary>Unclogs, sprays and scrubs the toilet, up to the rinsing.</summary>
    static void ToRinsing()
    {
        Enter("清洁厕所");
        Swipe(0, -2);
        Swipe(0, 2);
        Host.Wait(4.5f);
        Assert.Null(Find("TongCeSuo"));
        // The plunger is dragged from (2, −3) to the middle over 2 s.
        Host.Down(2, -3); Host.Move(0, 0, 2); Host.Up();
        Host.Wait(3);
        Assert.True(Find("PenJieCeYe").activeSelf);
        // The 2.2 s hold is split across waits, so the spraying time is summed rather than
        // measured per frame.
        Host.Down(0, 0); Host.Wait(2.2f); Host.Up(); // the spraying time adds up
        Host.Wait(2.5f);
        Assert.Null(Find("PenJieCeYe"));
        Rub();
        Host.Wait(2.5f);
        Assert.True(Find("Bubble").activeSelf);
    }

    [Fact]
    public void UncloggingSprayingScrubbingRinsingAndWipingEndsTheLevel()
    {
        ToRinsing();
        int rinsed = 0;
        // Counts only the 喷完 messages whose key is 水; the 5 s hold must send exactly one.
        MessageCenter.MsgHandler onRinsed = m => rinsed += m.Key == "水" ? 1 : 0;
        MessageCenter.AddMsgListener("喷完", onRinsed);
        Host.Down(2, -3); Host.Wait(5); Host.Up();
        Host.Wait(2.5f);
        MessageCenter.RemoveMsgListener("喷完", onRinsed);
        Assert.Equal(1, rinsed);
        Assert.Null(Find("ShuaCeSuo"));
        Rub();
        Host.Wait(7.5f);
        Assert.NotNull(Find("GameEnd_清洁厕所(Clone)"));
        // Finishing the level sets the physics step back to 0.02.
        Assert.Equal(0.02f, Time.fixedDeltaTime);
    }

    [Fact]
    public void LeavingWhileRinsingSetsThePhysicsStepBack()
    {
        ToRinsing();
        // Rinsing runs physics at a 0.005 step, and loading another scene must restore 0.02.
        Assert.Equal(0.005f, Time.fixedDeltaTime);
        Load("关卡选择");
        Assert.Equal(0.02f, Time.fixedDeltaTime);
    }

    [Fact]
    public void TheCameraZoomsWhileHeldAndAPullTheWrongWayUnclogsNothing()
    {
        Enter("清洁厕所");
        Host.Down(0, -1);
        Host.Move(0, 1, 0.5f);
        // While the press is held, the camera zooms in below size 5; 1 s after release it has
        // zoomed out past 5.2.
        Assert.True(Camera.main.orthographicSize < 5);
        Host.Up();
        Host.Wait(1);
        Assert.True(Camera.main.orthographicSize > 5.2f);
        // An up pull alone leaves the clog in place; the level needs a down pull and then an up
        // pull.
        Swipe(0, 2);
        Host.Wait(4.5f);
        Assert.True(Find("TongCeSuo").activeSelf);
        Swipe(0, -2);
        Swipe(0, 2);
        Host.Wait(4.5f);
        Assert.Null(Find("TongCeSuo"));
    }
}
