/*
 * Plays the penguin physics levels by setting the saved level index, loading the scene and
 * pressing start. Shapes are then dragged and double-tapped into place. After the waits, the tests
 * read the penguin's DragonBones animation name, the stars kept by PFJsonConfig, the level and
 * button PlayerPrefs keys, and which result panel is active. The level-select tests seed stars and
 * button values first, then check each button's animation and whether it can be pressed.
 */
using DragonBones;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The penguin game: a level won or lost under the rain, the level buttons, the bomb level.</summary>
public class PenguinTests : Game
{
    static void Play(int level) { PlayerPrefs.SetInt("PFLevelIndex", level); Load("物理消消乐"); Host.Click("开始"); }

    /// <summary>Waits for the shape to come in, drags it over x and drops it with a double tap.</summary>
    static void Drop(float x)
    {
        Host.Wait(1.2f);
        // The shape waits at (0.3, 2.3); it is dragged sideways by x over 0.3 s before the double
        // tap releases it.
        if (x != 0) { Host.Down(0.3f, 2.3f); Host.Move(x + 0.3f, 2.3f, 0.3f); Host.Up(); Host.Wait(0.3f); }
        Host.Tap(x + 0.3f, 2.3f);
        Host.Tap(x + 0.3f, 2.3f);
    }

    static string Anim(string name) => Find(name).GetComponentInChildren<UnityArmatureComponent>().animation.lastAnimationState?.name;
    static int Stars(int level) => Singleton<PFJsonConfig>.Instance.LoadJson().PFDatas[level].Star;

    [Fact]
    public void ALevelWonShelteredSavesItsStarsAndMovesOn()
    {
        Play(1);
        // A tap on the drop control while the shape is still coming in must not release it; the
        // shape stays kinematic.
        Host.Tap(0, 9); // the drop control, while the shape still falls in
        Host.Wait(1.2f);
        Assert.Equal(RigidbodyType2D.Kinematic, Find("圆形(Clone)").GetComponent<Rigidbody2D>().bodyType);
        Host.Down(0.3f, 2.3f); Host.Move(20, 20, 0.3f); Host.Up();
        // Dragging toward (20, 20) stops the shape at (9, 5), so its position is clamped to the
        // play area.
        Assert.Equal(new Vector3(9, 5, 0), Find("圆形(Clone)").transform.position);
        Host.Down(9.3f, 5.3f); Host.Move(5.3f, 5.3f, 0.3f); Host.Up(); Host.Wait(0.3f);
        Host.Tap(5.3f, 5.3f); Host.Tap(5.3f, 5.3f);
        Drop(0);
        Host.Wait(2);
        // Two seconds after its drop, the rectangle has fallen below y −4.
        Assert.True(Find("长方形(Clone)").transform.position.y < -4);
        Host.Wait(17);
        Assert.True(Find("NextUI").activeSelf);
        Assert.Null(Find("AgainUI"));
        Assert.Equal("Happy", Anim("企鹅"));
        Assert.Equal(3, Stars(1));
        // Winning level 1 saves 3 stars, moves the level index to 2 and sets the next button's
        // value to 2.
        Assert.Equal(2, PlayerPrefs.GetInt("PFLevelIndex"));
        Assert.Equal(2, PlayerPrefs.GetInt("PFLevelBtn2"));
        Host.Click("Next");
        Host.Step();
        Assert.Equal(new[] { "木桶", "长方形", "三角形" }, Find("PFLevel2").GetComponent<PFLevelCtrl>().GetTypes());
    }

    [Fact]
    public void ALevelLostUnderTheRainShowsTheAgainUI()
    {
        Play(1);
        // Dropping the shapes far to either side leaves the penguin unsheltered, so the level is
        // lost.
        Drop(5);
        Drop(-5);
        Host.Wait(19);
        Assert.True(Find("AgainUI").activeSelf);
        Assert.Null(Find("NextUI"));
        Assert.Equal("Die", Anim("企鹅"));
        // The loss raises the fail count to 1 and keeps the level index at 1.
        Assert.Equal(1, PFMgr.FailCount);
        Assert.Equal(1, PlayerPrefs.GetInt("PFLevelIndex"));
        Assert.Equal(1, Stars(1));
        Host.Click("Again");
        Host.Step();
        Assert.Null(Find("AgainUI"));
        Assert.True(Find("PFLevel1").activeSelf);
    }

    [Fact]
    public void TheLevelButtonsShowSavedStars()
    {
        Load("物理消消乐关卡");
        Singleton<PFJsonConfig>.Instance.SetJson(1, 3);
        PlayerPrefs.SetInt("PFLevelBtn1", 3);
        PlayerPrefs.SetInt("PFLevelBtn2", 2);
        Load("物理消消乐关卡");
        // Button numbers start at 1 and star indices at 0, so Level2 shows the 3 stars saved for
        // index 1.
        Assert.Equal("Static3", Anim("Level2"));
        Assert.Equal("Unlock1", Anim("Level3"));
        Host.Wait(1.1f);
        // Level3 plays Unlock1 first and rests on Static1 1.1 s later; this also raises
        // PFLevelBtn2 from 2 to 3.
        Assert.Equal("Static1", Anim("Level3"));
        Assert.Equal(3, PlayerPrefs.GetInt("PFLevelBtn2"));
        Assert.False(Find("Level4").GetComponent<Button>().interactable);
        // Level4 is not interactable, so clicking it stays in the selection scene; Level2 loads
        // level index 1.
        Host.Click("Level4");
        Assert.Equal("物理消消乐关卡", Scene);
        Host.Click("Level2");
        Assert.Equal("物理消消乐", Scene);
        Assert.Equal(1, PlayerPrefs.GetInt("PFLevelIndex"));
    }

    [Fact]
    public void TheFirstLevelWonShowsItsStarsOnItsButton()
    {
        PlayerPrefs.SetInt("PFLevelIndex", 0);
        Load("物理消消乐");
        // Three taps low on the screen get past the tips before start.
        for (int i = 0; i < 3; i++) Host.Tap(0, -10);
        Host.Click("开始");
        Drop(0);
        Host.Wait(19);
        Assert.True(Find("NextUI").activeSelf);
        Load("物理消消乐关卡");
        // Level1's button shows whichever star count index 0 was given.
        Assert.Equal("Static" + Stars(0), Anim("Level1"));
        Assert.True(Find("Level1").GetComponent<Button>().interactable);
    }

    [Fact]
    public void TheBombLevelTeachesHintsAndBlowsThePenguinOff()
    {
        PlayerPrefs.SetInt("PFLevelIndex", 9);
        Load("物理消消乐");
        // Level index 9 opens on tip page 5, and one low tap closes the tips panel.
        Assert.True(Find("Page5").activeSelf);
        Host.Tap(0, -10);
        Assert.Null(Find("PFTipsUI"));
        Host.Click("开始");
        Host.Wait(11);
        // Eleven seconds without a drop brings up the hint hand, and dropping a shape hides it.
        Assert.True(Find("小手").activeSelf);
        Drop(-1.5f);
        Assert.Null(Find("小手"));
        Host.Wait(6);
        // The bomb throws the penguin below y −20, the mask fades in past alpha 0.7, and the level
        // counts as lost.
        Assert.True(Find("企鹅").transform.position.y < -20);
        Assert.True(Find("遮罩").GetComponent<SpriteRenderer>().color.a > 0.7f);
        Assert.True(Find("AgainUI").activeSelf);
    }
}
