/*
 * Drives the washing and hanging levels with fixed world-coordinate drags and taps, then checks
 * positions, Logged events and the active scene. Drag has no settle wait, so tests add Host.Wait
 * wherever a result is timed.
 */
using UnityEngine;
using Xunit;

/// <summary>Washing (sort, load the washer, detergent, start) and hanging the clothes.</summary>
public class WashAndHangTests : Game
{
    static void Drag(float x0, float y0, float x1, float y1) { Host.Down(x0, y0); Host.Move(x1, y1, 0.3f); Host.Up(); }

    /// <summary>Coloured garments 2..6 to the coloured basket, the three white ones to theirs.</summary>
    static void SortAllButTheFirst()
    {
        // For i = 1..5 the garments start at x -5.5, -4, -2.5, -1, 0.5 on the y 1.5 row, which
        // skips the one at x -7.
        for (int i = 1; i < 6; i++) Drag(-7 + 1.5f * i, 1.5f, 7, -2.4f);
        // The white row at y -1 covers x -7, -5.5 and -4, and these go to the basket at (2.5,
        // -2.4).
        for (int i = 0; i < 3; i++) Drag(-7 + 1.5f * i, -1, 2.5f, -2.4f);
    }

    [Fact]
    public void SortedClothesWashedWithDetergentLoadTheClothesLine()
    {
        Load("洗衣服");
        Drag(-7, 1.5f, 7, -2.4f);
        SortAllButTheFirst();
        Assert.True(Logged("衣服分类完成"));
        Host.Wait(5.5f);
        Assert.Null(Find("衣服分类"));
        // Dropping the item at (-4.8, -4.1) on the washer activates the coloured washer and
        // removes the white clothes.
        Drag(-4.8f, -4.1f, 4, -2.2f);
        Host.Wait(1);
        Assert.True(Find("彩色洗衣机").activeSelf);
        Assert.Null(Find("白色衣服"));
        // The lid is tapped open, then detergent is dragged onto the same point.
        Host.Tap(1.4f, 2.35f);
        Host.Wait(1.5f);
        Drag(-5, 2.5f, 1.4f, 2.35f);
        Host.Wait(3.5f);
        Assert.True(Logged("盖回盖子"));
        Host.Tap(6.45f, 2.18f);
        Assert.True(Logged("洗衣机工作音效"));
        Host.Wait(9);
        Assert.Equal("晾衣服", Scene);
    }

    [Fact]
    public void AColouredGarmentInTheWhiteBasketGoesBackAndCountsNothing()
    {
        Load("洗衣服");
        // A coloured garment dropped in the white basket returns to (-7, 1.5, -1), and sorting
        // only completes once it goes to the right basket.
        Drag(-7, 1.5f, 2.5f, -2.4f);
        Host.Wait(1);
        Assert.Equal(new Vector3(-7, 1.5f, -1), Find("彩衣1").transform.position);
        SortAllButTheFirst();
        Assert.False(Logged("衣服分类完成"));
        Drag(-7, 1.5f, 7, -2.4f);
        Assert.True(Logged("衣服分类完成"));
    }

    [Fact]
    public void TenHungClothesPlayTheEndAnimation()
    {
        Load("入口");
        Load("晾衣服");
        // The upper row sits at x -6, -3, 0, 3, 6, and each garment is dragged straight up to the
        // line at y 1.2.
        for (int i = 0; i < 5; i++) Drag(-6 + 3 * i, -2.5f, -6 + 3 * i, 1.2f);
        Host.Wait(2.5f);
        // A full upper row shifts the rope to x -21.5 and Clothe0 to -27.5 within three decimal
        // places.
        Assert.Equal(-21.5f, Find("绳子").transform.position.x, 3);
        Assert.Equal(-27.5f, Find("Clothe0").transform.position.x, 3);
        for (int i = 0; i < 5; i++) Drag(-6 + 3 * i, -4.5f, -6 + 3 * i, 1.2f);
        Host.Wait(3.5f);
        Assert.NotNull(Find("GameEnd_晾洗衣服(Clone)"));
    }

    [Fact]
    public void AGarmentOnAnotherPlaceGoesBackAndTheColouredOnesWaitForTheLine()
    {
        Load("晾衣服");
        // Clothe0 is dropped one column over and Clothe5 is dropped before the line has moved, so
        // both are sent back.
        Drag(-6, -2.5f, -3, 1.2f);
        Drag(-6, -4.5f, -6, 1.2f);
        Host.Wait(1);
        Assert.Equal(new Vector3(-6, -2.5f, 0), Find("Clothe0").transform.position);
        Assert.Equal(new Vector3(-6, -4.5f, 0), Find("Clothe5").transform.position);
        // With Clothe0 still missing, the row is incomplete and the rope stays at x 0.
        for (int i = 1; i < 5; i++) Drag(-6 + 3 * i, -2.5f, -6 + 3 * i, 1.2f);
        Host.Wait(2.5f);
        Assert.Equal(0, Find("绳子").transform.position.x);
    }
}
