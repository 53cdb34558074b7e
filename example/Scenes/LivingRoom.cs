using UnityEngine;

public static partial class Scenes
{
    /// <summary>Where the living room's rubbish lies (names with 纸屑 sound as paper), and its bin.</summary>
    public static readonly (string name, float x, float y)[] Rubbish =
    {
        ("纸屑1", -2f, -1.5f), ("水瓶1", -1f, -2f), ("纸屑2", 0, -1.2f), ("水瓶2", 1f, -2.2f),
        ("纸屑3", -1.8f, -3.5f), ("水瓶3", -0.5f, -3.8f), ("纸屑4", 0.8f, -3.6f),
    };
    public static readonly Vector2 Bin = new Vector2(2f, -4f);

    /// <summary>Broom and floor points (a row across the floor); wiper, spray and window points (3x3).</summary>
    public static readonly Vector2 Broom = new Vector2(0, -4.3f), Spray = new Vector2(1.1f, 0), Wiper = new Vector2(-1.1f, 0);
    public const float FloorY = -3f;
    public static readonly float[] WindowRows = { 1f, 1.8f, 2.6f };

    /// <summary>
    /// Clean the living room: KeTingEnter with its three task buttons and camera; the rubbish
    /// (垃圾分类: 7 MoveItemLaJi and the LaJiTong bin with its Pos), the dust (broom with
    /// CleanFloorCollider over 9 FloorCol points) and the window (PenQingJieJi spray, CaBoLi turning
    /// on the wiper with CleanWindowCollider over 9 WindowCol points).
    /// </summary>
    [Scene("清洁客厅")]
    static void LivingRoom()
    {
        var camera = Kit.Camera();
        Kit.Obj("TipsManager").AddComponent<TipsManager>();

        var rubbish = Kit.Obj("垃圾分类");
        var bin = Kit.Sprite("垃圾桶", rubbish.transform, Bin.x, Bin.y, 0.8f, 1f, true);
        bin.tag = "LaJiTong";
        bin.transform.localScale = new Vector3(0.8f, 0.8f, 1);
        Kit.Obj("Pos", bin, 0, 0.3f);
        foreach (var (name, x, y) in Rubbish)
        {
            var go = Kit.Sprite(name, rubbish.transform, x, y, 0.5f, 0.5f);
            Kit.Body(go);
            go.AddComponent<MoveItemLaJi>();
        }

        // Dust: a static layer until the dust button, then the task with the broom.
        var dust = Kit.Sprite("灰尘", null, 0, FloorY);
        var dustTask = Kit.Inactive(Kit.Obj("扫地"));
        Kit.Sprite("灰尘层", dustTask.transform, 0, FloorY);
        for (int i = 0; i < 9; i++) Kit.Sprite("FloorPoint" + i, dustTask.transform, -2f + i * 0.5f, FloorY, 0.3f, 0.3f, true).tag = "FloorCol";
        var broom = Cleaner("扫把", dustTask, Broom);
        Kit.Add<CleanFloorCollider>(broom, "_goTarget", dustTask, "sr", Shine(dustTask, 0, FloorY));

        // Window: a static dirty window until the window button, then spray and wipe.
        var window = Kit.Sprite("脏窗户", null, 0, 1.8f);
        var windowTask = Kit.Inactive(Kit.Obj("擦窗户"));
        var cleaner = Kit.Sprite("清洁剂", windowTask.transform, 0, 1.8f).GetComponent<SpriteRenderer>();
        cleaner.color = new Color(1, 1, 1, 0);
        var foam = Kit.Inactive(Kit.Sprite("泡沫", windowTask.transform, 0, 1.8f));
        foreach (float y in WindowRows)
            for (int i = -1; i <= 1; i++) Kit.Sprite("WindowPoint", windowTask.transform, i * 0.8f, y, 0.3f, 0.3f, true).tag = "WindowCol";
        var spray = Kit.Sprite("喷壶", windowTask.transform, Spray.x, Spray.y, 0.5f, 0.8f);
        spray.transform.localPosition += Vector3.back;
        Kit.Body(spray);
        Kit.Add<PenQingJieJi>(spray, "_qingJieYeStatic", cleaner, "_qingJieYe", foam,
            "_particle", Kit.Obj("Particle", spray).AddComponent<ParticleSystem>());
        var wiper = Kit.Inactive(Cleaner("抹布", windowTask, Wiper));
        Kit.Add<CleanWindowCollider>(wiper, "_goTarget", windowTask, "sr", Shine(windowTask, 0, 1.8f));
        Kit.Add<CaBoLi>(windowTask, "_xiangPiCa", wiper);

        var canvas = Kit.Canvas("KeTingCanvas");
        var done = Kit.Inactive(Kit.Image("ImgChange", canvas.transform).gameObject);
        Kit.Add<KeTingEnter>(Kit.Obj("KeTingEnter"),
            "_btnLaJi", Kit.Button("LaJiButton", canvas.transform, null, 0, -500, 120, 120),
            "_btnXiChen", Kit.Inactive(Kit.Button("XiChenButton", canvas.transform, null, -300, -700, 120, 120).gameObject).GetComponent<UnityEngine.UI.Button>(),
            "_btnChuangHu", Kit.Button("ChuangHuButton", canvas.transform, null, 0, 300, 120, 120),
            "_camera", camera, "_imgChange", done.GetComponent<UnityEngine.UI.Image>(),
            "_spriteCH", window, "_ChuangHuObj", windowTask, "_spriteChenAi", dust, "_ChenAiObj", dustTask, "_LaJiObj", rubbish);

        PauseMenu();
    }

    /// <summary>A tool dragged over the points (MoveItemBase: it goes back when let go).</summary>
    static GameObject Cleaner(string name, GameObject task, Vector2 at)
    {
        var go = Kit.Sprite(name, task.transform, at.x, at.y, 0.5f, 0.5f);
        go.transform.localPosition += Vector3.back;
        Kit.Body(go);
        go.AddComponent<MoveItemBase>();
        return go;
    }

    /// <summary>The shine that fades in once the points are all cleaned.</summary>
    static SpriteRenderer Shine(GameObject task, float x, float y)
    {
        var sr = Kit.Sprite("光效", task.transform, x, y).GetComponent<SpriteRenderer>();
        sr.material.color = new Color(1, 1, 1, 0);
        return sr;
    }
}
