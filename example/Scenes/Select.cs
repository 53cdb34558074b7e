using UnityEngine;

public static partial class Scenes
{
    /// <summary>The games, each entry named after the scene it loads.</summary>
    public static readonly string[] Games = { "整理房间入口", "清洁客厅", "洗衣服", "烫叠衣服", "清洁厕所", "篮球", "物理消消乐关卡" };

    /// <summary>Level selection: one button + armature per game in a scrolled list, two confirm buttons.</summary>
    [Scene("关卡选择")]
    static void Select()
    {
        Kit.Camera();
        var canvas = Kit.Canvas("SelectCanvas");
        var mgr = Kit.Obj("SelectGame", canvas);
        var content = Kit.Obj("Content", mgr);
        for (int i = 0; i < Games.Length; i++)
        {
            var btn = Kit.Button(Games[i], content.transform, null, 0, -i * 655, 600, 600);
            Kit.Armature(Kit.Obj("Anim", btn.gameObject), "Idle", 1f);
        }
        Kit.Add<SelectGameMgr>(mgr, "_rectTrans", (RectTransform)content.transform,
            "_btnConfirm", Kit.Button("Confirm", canvas.transform, null, 0, -800),
            "_btnConfirm2", Kit.Button("Confirm2", canvas.transform, null, 300, -800));
        PauseMenu("入口");
    }

    /// <summary>
    /// The pause menu every game scene adds: GameUI with its frame and pause button, the buttons
    /// wired as the scene file would (Pause, Continue, Replay, Return to returnScene, audio toggles).
    /// </summary>
    public static GameUI PauseMenu(string returnScene = "关卡选择")
    {
        var canvas = Kit.Canvas("GameUI");
        var ui = Kit.Inactive(Kit.Obj("PauseUI", canvas));
        var pause = Kit.Button("PauseButton", canvas.transform, () => GameUI.Instance.Pause(), -440, 860, 100, 100).gameObject;
        Kit.Button("Continue", ui.transform, () => GameUI.Instance.Continue(), 0, 200);
        Kit.Button("Replay", ui.transform, () => GameUI.Instance.Replay(), 0, 0);
        Kit.Button("Return", ui.transform, () => GameUI.Instance.Return(returnScene), 0, -200);
        Kit.Button("BGM", ui.transform, () => Singleton<AudioManager>.Instance.OnClickBGM(), -250, -400);
        Kit.Button("Effect", ui.transform, () => Singleton<AudioManager>.Instance.OnClickEffect(), 0, -400);
        Kit.Button("Voice", ui.transform, () => Singleton<AudioManager>.Instance.OnClickVoice(), 250, -400);
        return Kit.Add<GameUI>(canvas, "objUI", ui, "objPauseButton", pause, "_img", Kit.Image("暂停标题", ui.transform, 0, 500));
    }
}
