using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>The penguin levels, in PFMgr's order (index 9 has the bomb).</summary>
    static readonly string[][] PenguinLevels =
    {
        new[] { "长方形" }, new[] { "圆形", "长方形" }, new[] { "木桶", "长方形", "三角形" },
        new[] { "装鱼桶", "长方形" }, new[] { "三角形", "圆形", "长方形" }, new[] { "长方形", "木桶", "装鱼桶" },
        new[] { "圆形", "圆形", "长方形" }, new[] { "木桶", "木桶", "长方形" }, new[] { "三角形", "长方形", "装鱼桶", "圆形" },
        new[] { "圆形", "长方形" }, new[] { "装鱼桶", "木桶", "长方形" }, new[] { "长方形", "长方形" },
        new[] { "三角形", "三角形", "长方形" }, new[] { "圆形", "装鱼桶", "木桶", "长方形" },
        new[] { "木桶", "三角形", "圆形", "装鱼桶", "长方形" },
    };

    /// <summary>
    /// Penguin physics game: ground and penguin, the dark cloud and its rain, the fifteen levels,
    /// the drop button with the five shape prefabs and the dotted lines, the shape bar, the
    /// tutorial pages, the hand hint, the mask, the next and again UIs and the start button.
    /// </summary>
    [Scene("物理消消乐")]
    static void Penguin()
    {
        Kit.Camera(16);
        PauseMenu();
        Kit.Sprite("地面", null, 0, -7, 14, 2);
        var mask = Kit.Sprite("遮罩", null, 0, 0).GetComponent<SpriteRenderer>();
        mask.color = new Color(0, 0, 0, 0);
        mask.transform.localScale = new Vector3(20, 34, 1);

        var penguin = Kit.Sprite("企鹅", null, 0, -5.4f, 1.2f, 1.2f);
        Kit.Body(penguin, RigidbodyType2D.Dynamic);
        Kit.Armature(Kit.Obj("企鹅骨骼", penguin), "Happy", 1f, "Scared", 1f, "Halo", 1f, "Die", 1f);
        var hurt = Kit.Obj("企鹅受伤");
        hurt.AddComponent<ParticleSystem>();
        Kit.Add<PFPenguinCtrl>(penguin, "_teXiao", Host.Prefab(hurt));

        var rain = Kit.Sprite("阳光粒子", null, 0, 0, 0.3f, 0.3f);
        Kit.Body(rain, RigidbodyType2D.Dynamic);
        var cloud = Kit.Sprite("乌云", null, -15, 5);
        Kit.Obj("雨", cloud).AddComponent<ParticleSystem>();
        Kit.Add<PFDarkCloudsCtrl>(cloud, "_acidRain", Host.Prefab(rain));

        var levels = new GameObject[PenguinLevels.Length];
        var levelRoot = Kit.Obj("Levels");
        for (int i = 0; i < levels.Length; i++)
        {
            levels[i] = Kit.Inactive(Kit.Obj("PFLevel" + i, levelRoot));
            Kit.Add<PFLevelCtrl>(levels[i], "_shapeTpye", PenguinLevels[i], "_acidRainTime", 2f + i % 3);
        }
        var bomb = Kit.Sprite("炸弹", levels[9].transform, -1.5f, -5.6f, 0.8f, 0.8f);
        Kit.Armature(Kit.Obj("炸弹骨骼", bomb), "Bomb", 1f);
        Kit.Obj("爆炸", bomb).AddComponent<ParticleSystem>();
        bomb.AddComponent<PFBombCtrl>();

        var onClick = Kit.Sprite("PFOnClickCtrl", null, 0, 9, 4, 2);
        var lines = Kit.Inactive(Kit.Obj("虚线"));
        var dotted = new[] { Kit.Sprite("虚线1", lines.transform, 0, 0), Kit.Sprite("虚线2", lines.transform, 0, 0) };
        Kit.Add<PFOnClickCtrl>(onClick, "_shapePres", new[]
        {
            Shape("三角形", 1.5f, 1.3f), Shape("圆形", 1.2f, 1.2f), Shape("木桶", 1.2f, 1.6f),
            Shape("装鱼桶", 1.6f, 1.4f), Shape("长方形", 4f, 0.8f),
        }, "_dottedLines", new[] { dotted[0].GetComponent<SpriteRenderer>(), dotted[1].GetComponent<SpriteRenderer>() });

        var canvas = Kit.Canvas("PFCanvas");
        var template = Kit.Image("ShapeIcon", canvas.transform, 0, 0, 100, 100);
        template.raycastTarget = false;
        var sprites = new Sprite[5];
        string[] names = { "三角形", "圆形", "木桶", "装鱼桶", "长方形" };
        for (int i = 0; i < 5; i++)
        {
            sprites[i] = Sprite.Create(new Texture2D(100, 100), new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f));
            sprites[i].name = names[i];
        }
        var ui = Kit.Add<PFUI>(canvas, "_content", Kit.Obj("ShapeBar", canvas, -240, 800).transform,
            "_template", Kit.Inactive(template.gameObject), "_shapeSprites", sprites);
        var next = Kit.Inactive(Kit.Obj("NextUI", canvas));
        Kit.Button("Next", next.transform, () => GameUI.Instance.Replay());
        var again = Kit.Inactive(Kit.Obj("AgainUI", canvas));
        Kit.Button("Again", again.transform, () => GameUI.Instance.Replay());
        var hand = Kit.Inactive(Kit.Sprite("小手", null, 1, 8));

        var mgr = Kit.Obj("PFMgr");
        Kit.Obj("彩带", mgr).AddComponent<ParticleSystem>();
        Kit.Add<PFMgr>(mgr, "_onClickScr", onClick.GetComponent<PFOnClickCtrl>(), "_levels", levels, "_ui", ui,
            "_nextUI", next, "_againUI", again, "_handTips", hand);
        Button start = null;
        start = Kit.Button("开始", canvas.transform, () => { PFMgr.Instance.CreateShape(); start.gameObject.SetActive(false); }, 0, -800);

        // Tutorial: child 0 the backdrop, pages 1-3 (level index 0), 4 (index 5), 5 (index 9), then the mask.
        var tips = Kit.Canvas("PFTipsUI");
        Kit.Inactive(Kit.Image("Backdrop", tips.transform, 0, 0, 1080, 1920).gameObject);
        for (int i = 1; i <= 5; i++) Kit.Inactive(Kit.Image("Page" + i, tips.transform, 0, 0, 800, 600).gameObject);
        var box = Kit.Image("箱子", tips.transform.GetChild(1), -200, 0).transform;
        Kit.Add<PFTipsUI>(tips, "_tips", box, "_playerTips", Kit.Inactive(Kit.Image("PlayerTips", tips.transform, 0, 0, 1080, 1920).gameObject));
    }

    /// <summary>A shape prefab: held as a kinematic trigger at the side, tagged PFShape, with Point1/Point2 below it and 图片 with its overlap marker; its impact sound is named after it.</summary>
    static GameObject Shape(string name, float w, float h)
    {
        var go = Kit.Sprite(name, null, -12, 3.5f, w, h, true);
        go.tag = "PFShape";
        Kit.Body(go);
        Kit.Obj("Point1", go, -w / 2 + 0.1f, -h / 2 - 0.05f);
        Kit.Obj("Point2", go, w / 2 - 0.1f, -h / 2 - 0.05f);
        var pic = Kit.Sprite("图片", go.transform, 0, 0);
        Kit.Inactive(Kit.Sprite("禁止", pic.transform, 0, 0));
        go.AddComponent<PFShapeCtrl>();
        Kit.Add<PFPlayAudio>(go, "AudioName", name, "Time", 0.5f);
        return Host.Prefab(go);
    }
}
