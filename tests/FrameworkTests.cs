/*
 * Checks the shared services the levels rely on, outside any real level. These are the message
 * center, delayed calls, the voice queue, the audio manager's saved mute state and source reuse,
 * the penguin star store, item dragging and swipe gestures. Several tests build their objects
 * through Kit instead of loading a scene. They then feed the host pointer input and waits, and
 * read back fields, PlayerPrefs, log lines or messages caught by handlers added for the test.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on: messages, delays, voices, audio, saved stars, dragging and gestures.</summary>
public class FrameworkTests : Game
{
    [Fact]
    public void MessageCenterCallsEveryHandlerAndAHandlerMayRemoveItselfDuringTheDispatch()
    {
        var calls = new List<string>();
        MessageCenter.MsgHandler once = null;
        // The handler removes itself while the dispatch is running; the loop over handlers must
        // survive this and still reach "always".
        once = me => { calls.Add("once " + me.Key); MessageCenter.RemoveMsgListener("m", once); };
        MessageCenter.MsgHandler always = me => calls.Add("always");
        MessageCenter.AddMsgListener("m", once);
        MessageCenter.AddMsgListener("m", always);
        MessageCenter.DispatchMessage("m", new MessageEntity("k"));
        MessageCenter.DispatchMessage("m");
        MessageCenter.RemoveMsgListener("m", always);
        MessageCenter.DispatchMessage("m");
        // The first dispatch calls both handlers, the second only "always", and the third calls
        // none because "always" was removed.
        Assert.Equal(new[] { "once k", "always", "always" }, calls);
    }

    [Fact]
    public void WaitToDoSomethingRunsTheActionAfterScaledSeconds()
    {
        Kit.Camera();
        bool done = false;
        // At time scale 0.5, one scaled second takes two real seconds, so the action is still
        // pending at 1.9 s and done by 2.1 s.
        Time.timeScale = 0.5f;
        Singleton<WaitToDoSomething>.Instance.WaitForTimeToDo(1, () => done = true);
        Host.Wait(1.9f);
        Assert.False(done);
        Host.Wait(0.2f);
        Assert.True(done);
    }

    [Fact]
    public void VoicesPlayInTurnAndStoppingCancelsTheRest()
    {
        Kit.Camera();
        VoiceManager.Instance.PlayVoices("入口1", "入口2", "入口3");
        Host.Step();
        Assert.False(VoiceManager.Instance.IsFinishEffect);
        Host.Wait(0.6f);
        // After 0.6 s the second voice has started but the third has not, so the clips play one
        // after another.
        Assert.True(Logged("入口2") && !Logged("入口3"));
        Host.Wait(1f);
        Assert.True(VoiceManager.Instance.IsFinishEffect);

        VoiceManager.Instance.PlayVoices("清洁客厅1", "清洁客厅2");
        // Stopping right after queuing cancels the pending clips, so the second one is never
        // logged even after 2 s.
        VoiceManager.Instance.StopDelayCallVoices();
        Host.Wait(2);
        Assert.False(Logged("清洁客厅2"));
    }

    [Fact]
    public void AudioMuteStateSurvivesARestartThroughPlayerPrefs()
    {
        Load("入口");
        Singleton<AudioManager>.Instance.OnClickBGM();
        Singleton<AudioManager>.Instance.OnClickVoice();
        // Destroying the instance makes the next Instance build a fresh manager; that manager must
        // read the mute flags back from PlayerPrefs.
        Object.DestroyImmediate(Singleton<AudioManager>.Instance.gameObject);
        var audio = Singleton<AudioManager>.Instance;
        Assert.True(audio.IsMuteBGM() && audio.IsMuteVoice() && !audio.IsMuteEffect());
        audio.OnClickBGM();
        // Unmuting the music stores a volume of 0.4.
        Assert.Equal(0.4f, PlayerPrefs.GetFloat("BGMVolume"));
    }

    [Fact]
    public void AnEffectStoppedEarlyDoesNotCutOffTheSoundThatReusesItsSource()
    {
        Load("入口");
        var audio = Singleton<AudioManager>.Instance;
        var spray = audio.PlayEffect("喷雾调整前");
        audio.StopEffect("喷雾调整前");
        var water = audio.PlayEffect("冲水", true);
        // The stopped source is handed out again for the next effect.
        Assert.Same(spray, water);
        Host.Wait(spray.clip.length + 0.5f);
        // After the first clip's length has passed, the reused source is still active, so the
        // early stop's pending deactivation does not hit the new sound.
        Assert.True(water.gameObject.activeSelf);
    }

    [Fact]
    public void PenguinStarsKeepTheBest()
    {
        var config = Singleton<PFJsonConfig>.Instance;
        // Saving 3 stars and then 1 star for index 2 keeps the 3; the entry after it then reads 1.
        config.SetJson(2, 3);
        config.SetJson(2, 1);
        Assert.Equal(3, config.LoadJson().PFDatas[2].Star);
        Assert.Equal(1, config.LoadJson().PFDatas[3].Star);
    }

    [Fact]
    public void AnItemDroppedOnItsPlaceSettlesAndReportsItself()
    {
        Kit.Camera();
        var place = Kit.Sprite("Place", null, 3, 0, 1, 1, true);
        var item = Kit.Sprite("Item", null, -3, 0, 1, 1);
        Kit.Body(item);
        item.AddComponent<MoveItemBase>().ItemPos = place.transform;
        GameObject reported = null;
        MessageCenter.AddMsgListener("FINISH_ONE_ITEM", me => reported = (GameObject)me.Value[0]);
        Host.Step();
        // The item is dragged from x −3 to x 3 over 0.3 s onto its place; releasing reports it and
        // parents it to the place.
        Host.Down(-3, 0);
        Host.Move(3, 0, 0.3f);
        Host.Up();
        Assert.Same(item, reported);
        Assert.Same(place.transform, item.transform.parent);
        // A later drag from x 3 to x −2 leaves the item at x 3, so a settled item no longer
        // follows the pointer.
        Host.Down(3, 0);
        Host.Move(-2, 0, 0.3f);
        Assert.Equal(3, item.transform.position.x, 3);
    }

    [Fact]
    public void GesturesDispatchNextStepOnlyAfterTheLastStep()
    {
        Kit.Camera();
        // The gesture sequence is left then up, with the key 叠衣服.
        var control = Kit.Add<FingerTouchControl>(Kit.Obj("Clothe"), "_steps", new[] { MoveType.left, MoveType.up }, "_key", "叠衣服");
        var keys = new List<string>();
        MessageCenter.AddMsgListener("NEXT_STEP", me => keys.Add(me.Key));
        Host.Down(1, 0); Host.Move(-1, 0, 0.3f);
        // During the 2-unit left swipe, the travelled length already exceeds 1; releasing resets
        // it to 0.
        Assert.True(control.curMoveLength > 1);
        Host.Up();
        Assert.Equal(0, control.curMoveLength);
        Assert.Empty(keys);
        // Only the up swipe that completes the last step sends NEXT_STEP, carrying the configured
        // key.
        Host.Down(0, -1); Host.Move(0, 1, 0.3f); Host.Up();
        Assert.Equal(new[] { "叠衣服" }, keys);
    }
}
