/*
 * Drives the entrance, the level selection and the shared menus through clicks, key presses,
 * dispatched messages and waits. It then checks which canvases are active, which scene is loaded,
 * what PlayerPrefs hold and what the host logged. Game resets the entrance manager's static value
 * fields before each test, so the cartoon counts as unplayed. GameObject.Find only sees active
 * objects, so Assert.Null on a name means that object is hidden or destroyed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The entrance, level selection, end animation, pause menu, exit dialog, ads and audio toggles.</summary>
public class EntranceTests : Game
{
    [Fact]
    public void SkippingTheCartoonShowsTheMenusAndStartLoadsLevelSelection()
    {
        Load("入口");
        Assert.True(Find("CartoonCanvas").activeSelf);
        Assert.Null(Find("StartCanvas"));
        Assert.True(Host.Click("CartoonSkip"));
        Assert.True(Find("StartCanvas").activeSelf);
        Assert.True(Host.Click("StartButton"));
        Assert.Equal("关卡选择", Scene);
    }

    [Fact]
    public void TheCartoonPlaysOnceAndItsEndShowsTheMenus()
    {
        Load("入口");
        // The cartoon's end falls between 5.5 and 6.5 seconds; before that, the menus are still
        // hidden.
        Host.Wait(5.5f);
        Assert.Null(Find("StartCanvas"));
        Host.Wait(1);
        Assert.True(Find("StartCanvas").activeSelf && Find("TGCanvas").activeSelf);
        Assert.Null(Find("CartoonCanvas"));
        // A second load in the same run skips the cartoon, so the first showing is remembered
        // across scene loads.
        Load("入口");
        Assert.True(Find("StartCanvas").activeSelf);
        Assert.Null(Find("CartoonCanvas"));
    }

    [Fact]
    public void ConfirmLoadsTheClickedGameOrTheDefault()
    {
        Load("关卡选择");
        // Confirm with nothing clicked falls back to 整理房间入口.
        Host.Click("Confirm");
        Assert.Equal("整理房间入口", Scene);
        Load("关卡选择");
        Host.Click("篮球");
        Host.Wait(1.1f);
        // After clicking 篮球 and waiting 1.1 s, the list has scrolled to 5 × 655 = 3275, checked to
        // one decimal place.
        Assert.Equal(5 * 655, ((RectTransform)Find("Content").transform).anchoredPosition.y, 1);
        Host.Click("Confirm2");
        Assert.Equal("篮球", Scene);
    }

    [Fact]
    public void AnEndAnimationRunsToLevelSelectionAndCountsThePlay()
    {
        Load("入口");
        // The message carries the game's name as its key; this picks the GameEnd_ prefab and the
        // title text.
        MessageCenter.DispatchMessage("PLAY_GAMEEND_ANIM", new MessageEntity("清洁客厅"));
        Host.Step();
        Assert.NotNull(Find("GameEnd_清洁客厅(Clone)"));
        Assert.Equal("清洁客厅", Find("Title").GetComponent<UnityEngine.UI.Text>().text);
        // At 4 s the animation still holds 入口; by 6 s it has moved on to level selection and
        // counted one play.
        Host.Wait(4);
        Assert.Equal("入口", Scene);
        Host.Wait(2);
        Assert.Equal("关卡选择", Scene);
        Assert.Equal(1, PlayerPrefs.GetInt("GamePlayTimes"));
        Host.Wait(1.1f);
        // The cloned end animation is removed 1.1 s after the new scene loads.
        Assert.Null(Find("GameEnd_清洁客厅(Clone)"));
    }

    [Fact]
    public void ThePauseMenuStopsTimeAndItsButtonsResumeReplayAndReturn()
    {
        Load("关卡选择");
        Host.Click("PauseButton");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Find("PauseUI").activeSelf);
        Host.Click("BGM");
        Assert.True(Singleton<AudioManager>.Instance.IsMuteBGM());
        Host.Click("Continue");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Find("PauseUI"));
        Host.Click("PauseButton");
        Host.Click("Replay");
        Assert.Equal(1, Time.timeScale);
        // Replay reloads the current scene, so the "[scene] 关卡选择" log line appears twice: once for
        // the first load and once for the replay.
        Assert.Equal(2, Host.Lines.Count(l => l == "[scene] 关卡选择"));
    }

    [Fact]
    public void ReturnInLevelSelectionReentersTheEntranceWhoseEndAnimationPlaysOnce()
    {
        Load("入口");
        Host.Click("CartoonSkip");
        Host.Click("StartButton");
        Host.Click("PauseButton");
        Host.Click("Return");
        Assert.Equal("入口", Scene);
        Assert.True(Find("StartCanvas").activeSelf);
        Assert.Null(Find("CartoonCanvas"));
        MessageCenter.DispatchMessage("PLAY_GAMEEND_ANIM", new MessageEntity("清洁厕所"));
        Host.Wait(1);
        // Re-entering 入口 must not leave a second Game_Animations behind; one message must give
        // exactly one object and one voice line.
        Assert.Single(Object.FindObjectsOfType<Game_Animations>());
        Assert.Equal(1, Host.Lines.Count(l => l == "清洁厕所1"));
    }

    [Fact]
    public void EscapeOpensTheExitDialogWhoseButtonsGoCloseAndQuit()
    {
        Load("入口");
        Host.Key(KeyCode.Escape);
        Assert.True(Find("ExitUI").activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.StartsWith("更多游戏", Find("GameIcon").GetComponent<UnityEngine.UI.Image>().sprite.name);
        Host.Click("Go");
        // Go opens a store link; only the prefix of the package id is checked.
        Assert.Contains(Host.Lines, l => l.StartsWith("[app] OpenURL market://details?id=com.example.kids."));
        Host.Click("CloseExit");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Find("ExitUI"));
        Host.Key(KeyCode.Escape);
        Host.Click("ExitGame");
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void NativeAdsAreShownAtMostOnceAMinute()
    {
        Load("入口");
        Singleton<UI_ShowAd>.Instance.LoadNShow();
        Host.Step();
        Singleton<UI_ShowAd>.Instance.LoadNShow();
        Host.Step();
        Assert.Equal(2, Host.Lines.Count(l => l == "[android] LoadMyNativeAd"));
        Assert.Equal(1, Host.Lines.Count(l => l == "[android] ShowMyNativeAd"));
    }
}
