/*
 * Checks two basketball rules by reaching into the scene directly. First, a hoop placed at x 2 and
 * set moving horizontally in its first frame must stay between x 0.4 and 2.01 for 300 frames.
 * Second, a saved level of 10 must show as "10" with a goal of 50, while a saved 11 must show as
 * "1".
 */
using UnityEngine;
using Xunit;

/// <summary>Basketball rules no scene test reaches: the moving hoop's swing and the saved level.</summary>
public class BasketballRuleTests : Game
{
    [Fact]
    public void AHoopMovedInItsFirstFrameSwingsAroundItsOwnPlace()
    {
        Load("篮球");
        var mgr = Find("BasketBallMgr").GetComponent<BasketBallMgr>();
        // _preBasket is private, so it is read by reflection and cloned; this gives a hoop that
        // has not yet run a frame.
        var hoop = Object.Instantiate((GameObject)typeof(BasketBallMgr).GetField("_preBasket",
            System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(mgr));
        hoop.transform.position = new Vector3(2, 1);
        hoop.GetComponent<BasketMove>().MoveHorizontal();
        for (int i = 0; i < 300; i++)
        {
            Host.Step();
            Assert.InRange(hoop.transform.position.x, 0.4f, 2.01f);
        }
    }

    [Fact]
    public void ASavedLevelTenIsPlayedWithItsGoalAndElevenWrapsToOne()
    {
        PlayerPrefs.SetInt("CurLevel", 10);
        Load("篮球");
        Assert.Equal("10", Find("CurLevel").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal(50, BasketBall_CommonProgress.Instance.MaxProgress);
        PlayerPrefs.SetInt("CurLevel", 11);
        Load("篮球");
        Assert.Equal("1", Find("CurLevel").GetComponent<UnityEngine.UI.Text>().text);
    }
}
