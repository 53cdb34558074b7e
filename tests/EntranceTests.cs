using UnityEngine;
using Xunit;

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
}
