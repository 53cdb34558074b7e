/*
 * Drives the tidy-room and living-room levels with simulated pointer input from Host, then checks
 * scene objects, DragonBones animation states, the active scene and a saved PlayerPrefs flag. Drag
 * presses, moves over 0.3 s, releases and waits 0.2 s so each drop is handled before the next.
 * Place returns the target spot for an item type from Scenes.TidyPlaces, and Banner reads the text
 * under the ItemName object. Each test starts with Enter and uses Host.Wait durations to let timed
 * animations finish before it asserts.
 */
using DragonBones;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TidyAndLivingRoomTests : Game
{
    static void Drag(float x, float y, float tx, float ty) { Host.Down(x, y); Host.Move(tx, ty, 0.3f); Host.Up(); Host.Wait(0.2f); }
    static Vector2 Place(ItemType t) { var p = System.Array.Find(Scenes.TidyPlaces, q => q.type == t); return new Vector2(p.x, p.y); }
    static string Banner => Find("ItemName").GetComponentInChildren<Text>().text;

    [Fact]
    public void TidyRoomFourteenItemsPutAwayPlayTheEndAnimation()
    {
        Enter("整理房间入口");
        Host.Wait(4);
        Assert.Null(Find("LevelAnim"));
        // The fourth tuple field is not needed here: each item is dragged from its start to the
        // place matching its own type.
        foreach (var (type, x, y, _) in Scenes.TidyItems)
        {
            var p = Place(type);
            Drag(x, y, p.x, p.y);
            // Only the item starting at (2.2, 3.5) has its name banner checked, right after it is
            // put away.
            if (x == 2.2f && y == 3.5f) Assert.Equal("笔记本", Banner);
        }
        // Casting both sides to Vector2 drops z, so every Item only has to sit on the x and y of
        // its own place.
        Assert.All(Object.FindObjectsOfType<Item>(), i => Assert.Equal((Vector2)Place(i.ItemType), (Vector2)i.transform.position));
        // The end animation clone only appears after a 3.1 s delay.
        Host.Wait(3.1f);
        Assert.NotNull(Find("GameEnd_整理房间(Clone)"));
        Host.Wait(8);
        Assert.Equal("关卡选择", Scene);
    }

    [Fact]
    public void TidyRoomItemDroppedOnAnotherPlaceGoesBackAndCountsNothing()
    {
        Enter("整理房间入口");
        var coin = Find("硬币1");
        // The coin is dropped on the place for a different item type, so the drop must be
        // rejected.
        Drag(-2.2f, 3.5f, Place(ItemType.蜡笔).x, Place(ItemType.蜡笔).y);
        Host.Wait(0.5f);
        // A rejected item returns to its start position at z -1, shows no banner and can still be
        // dragged.
        Assert.Equal(new Vector3(-2.2f, 3.5f, -1), coin.transform.position);
        Assert.Equal("", Banner);
        Assert.True(coin.GetComponent<MoveItemBase>().IsCanMove);
    }

    [Fact]
    public void TidyRoomDaBaoExplainsWhenHisHeadIsTappedAndLaughsAtHisBody()
    {
        Enter("整理房间入口");
        var bone = Find("DaBao").GetComponent<UnityArmatureComponent>();
        // A tap at y -0.9 hits the head and a tap at y -1.8 hits the body; Explain lasts under 2.1
        // s before Idle resumes.
        Host.Tap(0, -0.9f);
        Assert.Equal("Explain", bone.animation.lastAnimationState.name);
        Host.Wait(2.1f);
        Assert.Equal("Idle", bone.animation.lastAnimationState.name);
        Host.Tap(0, -1.8f);
        Assert.Equal("Laugh", bone.animation.lastAnimationState.name);
    }

    [Fact]
    public void LivingRoomRubbishDustAndWindowPlayTheEndAnimationAndSaveIt()
    {
        Enter("清洁客厅");
        Host.Click("LaJiButton");
        Host.Wait(2);
        foreach (var (_, x, y) in Scenes.Rubbish) Drag(x, y, Scenes.Bin.x, Scenes.Bin.y);
        Host.Wait(5);
        Assert.Null(Find("垃圾分类"));

        Assert.True(Host.Click("XiChenButton"));
        Host.Wait(2);
        Host.Down(Scenes.Broom.x, Scenes.Broom.y);
        // The broom sweeps the full floor width, from x -2.3 to 2.3 over 2 s.
        Host.Move(-2.3f, Scenes.FloorY, 0.3f);
        Host.Move(2.3f, Scenes.FloorY, 2);
        Host.Up();
        Host.Wait(5);
        Assert.Null(Find("扫地"));

        Assert.True(Host.Click("ChuangHuButton"));
        Host.Wait(2.5f);
        Host.Down(Scenes.Spray.x, Scenes.Spray.y);
        // The spray is held for 3.1 s before its object disappears.
        Host.Wait(3.1f);
        Host.Up();
        Assert.Null(Find("喷壶"));
        Host.Wait(2.1f);
        Host.Down(Scenes.Wiper.x, Scenes.Wiper.y);
        // Each window row is wiped right and back at its own height.
        foreach (float y in Scenes.WindowRows) { Host.Move(-0.9f, y, 0.3f); Host.Move(0.9f, y, 0.5f); }
        Host.Up();
        // The finish flag stays 0 until the end animation appears, and is then saved as 1.
        Assert.Equal(0, PlayerPrefs.GetInt("KeTingFinish"));
        Host.Wait(4.1f);
        Assert.NotNull(Find("GameEnd_清洁客厅(Clone)"));
        Assert.Equal(1, PlayerPrefs.GetInt("KeTingFinish"));
    }

    [Fact]
    public void LivingRoomRubbishWaitsForItsButtonAndAWrongDropGoesBack()
    {
        Enter("清洁客厅");
        var paper = Find("纸屑1");
        // The rubbish cannot be moved before LaJiButton is clicked.
        Drag(-2, -1.5f, Scenes.Bin.x, Scenes.Bin.y);
        Assert.Equal(new Vector3(-2, -1.5f, 0), paper.transform.position);
        Host.Click("LaJiButton");
        Host.Wait(2);
        Drag(-2, -1.5f, 0, 2);
        Host.Wait(0.5f);
        Assert.Equal(new Vector3(-2, -1.5f, 0), paper.transform.position);
        // Skipping the first entry leaves one piece undelivered, so the stage object stays and the
        // next button never appears.
        foreach (var (_, x, y) in Scenes.Rubbish[1..]) Drag(x, y, Scenes.Bin.x, Scenes.Bin.y);
        Host.Wait(5);
        Assert.NotNull(Find("垃圾分类"));
        Assert.Null(Find("XiChenButton"));
    }
}
