using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>The four letters of a round, in the order of the letter prefabs and the UI letters.</summary>
    static readonly string[] BasketLetters = { "LetterG", "LetterO", "LetterA", "LetterL" };

    /// <summary>
    /// Basketball: backdrops, clouds, the player, the particle canvas, BasketBallMgr with its ball,
    /// hoop and letter prefabs, the round UI, the countdown and the watch-a-video-to-continue dialog.
    /// </summary>
    [Scene("篮球")]
    static void Basketball()
    {
        Kit.Camera(8);
        PauseMenu();
        var scene1 = Kit.Inactive(Kit.Sprite("Scene1", null, 0, 0));
        var scene2 = Kit.Inactive(Kit.Sprite("Scene2", null, 0, 0));
        Kit.Add<CloudMove>(Kit.Sprite("Cloud1", null, 1, 6.5f), "DelayTime", 0f, "Duration", 20f);
        Kit.Add<CloudMove>(Kit.Sprite("Cloud2", null, 6, 5), "DelayTime", 3f, "Duration", 25f);

        var player = Kit.Obj("Player", (Transform)null, -3.3f, -4.8f);
        Kit.Armature(player, "Idle", 1f, "YuBei", 0.3f, "JumpShot", 0.5f, "Idle2", 1f, "YuBei2", 0.3f, "JumpShot2", 0.5f,
            "Idle3", 1f, "YuBei3", 0.3f, "JumpShot3", 0.5f);
        var playerCtrl = player.AddComponent<PlayerCtrl>();

        var ps = Kit.Inactive(Kit.Canvas("PsCanvas"));
        var stars = new ParticleSystem[3];
        for (int i = 0; i < stars.Length; i++) stars[i] = Kit.Obj("Star" + (i + 1), ps, -300 + 300 * i, 400).AddComponent<ParticleSystem>();
        Kit.Add<StarPsCtrl>(ps, "_psStars", stars);

        var balls = new GameObject[3];
        for (int i = 0; i < balls.Length; i++) balls[i] = BasketBallPrefab("Ball" + (i + 1));
        var letters = new GameObject[BasketLetters.Length];
        for (int i = 0; i < letters.Length; i++)
        {
            letters[i] = Kit.Sprite(BasketLetters[i], null, 0, 0, 0.5f, 0.5f, true);
            letters[i].tag = "Letter";
            Host.Prefab(letters[i]);
        }
        Kit.Add<BasketBallMgr>(Kit.Obj("BasketBallMgr"), "_preBalls", balls, "_preBasket", BasketHoopPrefab(), "_letters", letters,
            "_curPlayer", playerCtrl, "_scene1", scene1, "_scene2", scene2, "_psCanvas", ps);

        BasketRoundUI();
        var countDown = Kit.Canvas("CountDown");
        Kit.Text("Time", countDown.transform, "60");
        Kit.Add<CountdownCtrl>(countDown, "IsWatchVedio", true);
        BasketWatchVideo();
    }

    /// <summary>A ball waiting (hidden, kinematic) in the player's hands.</summary>
    static GameObject BasketBallPrefab(string name)
    {
        var ball = Kit.Sprite(name, null, -3f, -3f);
        ball.tag = "Ball";
        ball.GetComponent<SpriteRenderer>().enabled = false;
        ball.AddComponent<CircleCollider2D>().radius = 0.2f;
        Kit.Body(ball);
        ball.AddComponent<BallCtrl>();
        return Host.Prefab(ball);
    }

    /// <summary>
    /// The hoop: BasketMove on the root; the backboard (tag Backboard, hit animation); the rim ends
    /// (CheckCleanShot triggers turning the clean-shot marker off); the goal trigger below the rim.
    /// </summary>
    static GameObject BasketHoopPrefab()
    {
        var hoop = Kit.Obj("Basket");
        hoop.AddComponent<BasketMove>();
        var board = Kit.Sprite("Backboard", hoop.transform, 0.95f, 0.6f, 0.2f, 1.6f);
        board.tag = "Backboard";
        Kit.Armature(board, "Hit", 0.5f);
        board.AddComponent<ObjHited>();
        Kit.Sprite("Rim", hoop.transform, 0, 0);
        var mark = Kit.Sprite("CleanShotMark", hoop.transform, 0, 1);
        foreach (float x in new[] { -0.7f, 0.7f })
            Kit.Add<CheckCleanShot>(Kit.Sprite("RimEnd", hoop.transform, x, 0, 0.25f, 0.25f, true), "_cleanShotGo", mark);
        Kit.Sprite("Goal", hoop.transform, 0, -0.4f, 1f, 0.3f, true).AddComponent<GoalAudioEffect>();
        return Host.Prefab(hoop);
    }

    /// <summary>UI art that does not catch the pointer (a press on it would be no shot).</summary>
    static Image BasketArt(string name, Transform parent, float x = 0, float y = 0, float w = 100, float h = 100)
    {
        var img = Kit.Image(name, parent, x, y, w, h);
        img.raycastTarget = false;
        return img;
    }

    /// <summary>UIBasketBallCanvas: level, score, bar, letters, popups, mask, victory, defeat and the level tips.</summary>
    static void BasketRoundUI()
    {
        var canvas = Kit.Canvas("UIBasketBallCanvas");
        var t = canvas.transform;
        var level = Kit.Text("CurLevel", t, "1", -200, 860);
        var score = Kit.Text("CurScore", t, "0", 200, 860);
        var bar = Kit.Obj("BasketBall_CommonProgress", canvas, 0, 760);
        var fill = BasketArt("Fill", bar.transform, 0, 0, 600, 40);
        fill.type = ImageType.Filled;
        Kit.Add<BasketBall_CommonProgress>(bar, "_img", fill);
        var letters = new GameObject[BasketLetters.Length];
        for (int i = 0; i < letters.Length; i++)
            letters[i] = Kit.Inactive(BasketArt(BasketLetters[i], t, -150 + 100 * i, 660).gameObject);
        var cleanShot = BasketArt("CleanShotTip", t, 0, 300, 400, 150);
        var addTime = BasketArt("AddTime", t);
        cleanShot.transform.localScale = addTime.transform.localScale = Vector3.zero;
        var mask = Kit.Image("Mask", t, 0, 0, 1080, 1920);
        mask.color = new Color(0, 0, 0, 0);

        var tips = Kit.Inactive(Kit.Obj("Tips", canvas));
        Kit.Armature(Kit.Obj("Guide", tips, -900, -300), "Talk", 2f, "Idle", 1f);
        var bubble = BasketArt("GoalBubble", tips.transform, 0, 200, 600, 300);
        bubble.transform.localScale = Vector3.zero;
        var goal = Kit.Text("GoalCount", bubble.transform);
        Kit.Button("TipsStart", tips.transform, null, 0, -500);
        Kit.Add<UITipsCtrl>(tips, "_goTips", bubble.gameObject, "_txtCurGoal", goal);

        Kit.Add<UIBasketBallMgr>(canvas, "_letters", letters, "_goCleanShot", cleanShot.gameObject, "_goAddTime", addTime.gameObject,
            "_addTimeSprite", new[] { Kit.Blank, Kit.Blank, Kit.Blank }, "_txtCurScore", score, "_txtCurLevel", level,
            "_mask", Kit.Inactive(mask.gameObject), "_victoryUI", Kit.Inactive(BasketArt("Victory", t, 0, 200, 600, 300).gameObject),
            "_defeatUI", Kit.Inactive(BasketArt("Defeat", t, 0, 200, 600, 300).gameObject), "_goTips", tips);
    }

    /// <summary>
    /// WatchVideoContinue: the prompt (panel sliding in, localized text, TV with its warning light,
    /// yes/no buttons), the load-failure panel and the 3-2-1 image. The Android side answers by
    /// sending AfterVideoBasketBall or FailVideoBasketBall to this object.
    /// </summary>
    static void BasketWatchVideo()
    {
        var canvas = Kit.Canvas("WatchVideoContinue");
        var ui = Kit.Inactive(Kit.Obj("ContinueUI", canvas));
        var panel = BasketArt("ContinuePanel", ui.transform, 0, 1500, 900, 1100);
        var text = BasketArt("ContinueText", panel.transform, 0, 300);
        var tv = Kit.Inactive(Kit.Obj("TV", panel.transform));
        var yes = Kit.Button("VideoYes", panel.transform, null, 200, -350);
        var no = Kit.Button("VideoNo", panel.transform, null, -200, -350);
        foreach (Graphic g in new Graphic[] { panel, text, yes.image, no.image }) g.color = new Color(1, 1, 1, 0);
        yes.gameObject.SetActive(false);
        var fail = Kit.Inactive(Kit.Obj("LoadFailUI", canvas));
        var reciprocal = BasketArt("Reciprocal", canvas.transform);
        Kit.Add<WatchVideoContinue>(canvas, "_watchVideoContinue", true, "_continueUI", ui, "_continuebtn", yes, "_exitBtn", no,
            "_textIsChinese", text, "_showloadfailUI", fail, "_showloadfailbtn", Kit.Button("LoadFailOk", fail.transform),
            "_reciprocalUI", Kit.Inactive(reciprocal.gameObject).GetComponent<Image>(),
            "_reciprocalPres", new[] { Kit.Blank, Kit.Blank, Kit.Blank },
            "_jingGao", BasketArt("JingGao", tv.transform), "_TV", tv.transform);
    }
}
