using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>Entrance: audio, ads, exit dialog, end animations, intro cartoon, menus and the start button.</summary>
    [Scene("入口")]
    static void Entrance()
    {
        Kit.Camera();
        Kit.Obj("AudioManager").AddComponent<AudioManager>();
        Kit.Obj("UI_ShowAd").AddComponent<UI_ShowAd>();
        ExitDialog();
        EndAnimations();

        var tg = Kit.Inactive(Kit.Canvas("TGCanvas"));
        var xy = Kit.Inactive(Kit.Canvas("XYCanvas"));
        var start = Kit.Inactive(Kit.Canvas("StartCanvas"));
        start.AddComponent<StartGameMgr>();
        Kit.Button("StartButton", start.transform);

        var cartoon = Kit.Inactive(Kit.Canvas("CartoonCanvas"));
        Kit.Armature(Kit.Obj("Cartoon", cartoon), "Step", 6f);
        Kit.Add<UICartoonMgr>(cartoon, "_tgCanvas", tg, "_xyCanvas", xy, "_startCanvas", start,
            "_btnSkip", Kit.Button("CartoonSkip", cartoon.transform, null, 400, 800),
            "_colors", new[] { Color.white, Color.yellow });

        Kit.Add<EntranceMgr>(Kit.Obj("EntranceMgr"), "_tgCanvas", tg, "_xyCanvas", xy, "_cartoonCanvas", cartoon, "_StartCanvas", start);
    }

    /// <summary>The exit dialog (kept across scenes): promoted game icon, Go, close and exit buttons.</summary>
    static void ExitDialog()
    {
        var canvas = Kit.Canvas("UI_ExitGame");
        var ui = Kit.Inactive(Kit.Obj("ExitUI", canvas));
        var exit = canvas.AddComponent<UI_ExitGame>();
        Kit.Set(exit, "objExitUI", ui);
        Kit.Set(exit, "_imgs", new[] { Kit.Image("退出标题", ui.transform, 0, 400), Kit.Image("退出提示", ui.transform, 0, 200) });
        Kit.Set(exit, "_gameIcon", Kit.Image("GameIcon", ui.transform, 0, 0, 300, 300));
        Kit.Set(exit, "_btnGo", Kit.Button("Go", ui.transform, null, 0, -200));
        Kit.Button("CloseExit", ui.transform, () => Singleton<UI_ExitGame>.Instance.Close(), -200, -400);
        Kit.Button("ExitGame", ui.transform, () => Singleton<UI_ExitGame>.Instance.ExitGame(), 200, -400);
    }

    /// <summary>GameEnd with its five end animations (prefabs), in GameEnd's key order.</summary>
    static void EndAnimations()
    {
        string[] keys = { "整理房间", "清洁客厅", "晾洗衣服", "烫叠衣服", "清洁厕所" };
        var prefabs = new GameObject[keys.Length];
        for (int i = 0; i < keys.Length; i++)
        {
            var root = Kit.Obj("GameEnd_" + keys[i]);
            root.AddComponent<RectTransform>();
            var left = Kit.Inactive(Kit.Obj("Left", root, -300, 0));
            left.AddComponent<Animation>();
            Kit.Armature(left, "Step", 2f);
            var right = Kit.Inactive(Kit.Obj("Right", root, 300, 0));
            right.AddComponent<Animation>();
            Kit.Armature(right, "Step", 2f);
            var title = Kit.Text("Title", root.transform, "", 0, 600);
            title.gameObject.SetActive(false);
            Kit.Add<Game_Animations>(root, "animationLeft", left.GetComponent<Animation>(), "animationRight", right.GetComponent<Animation>(),
                "imgs", new[] { Kit.Image("Backdrop", root.transform, 0, 0, 0, 0) },
                "_btnSkip", Kit.Button("EndSkip", root.transform, null, 400, 800), "_txtTitle", title, "TitleKey", keys[i]);
            prefabs[i] = Host.Prefab(root);
        }
        Kit.Add<GameEnd>(Kit.Canvas("GameEnd"), "colors", new[] { Color.white, Color.green }, "BtnColors", new[] { Color.yellow },
            "prefAnimations", prefabs);
    }
}
