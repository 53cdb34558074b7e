using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Hang clothes: a line with 10 places, 5 in view and 5 beyond it at x + 21.5. Clothe{i} hangs
    /// on 衣架{i} when it covers its four Point{i} markers; after 5 the line slides 21.5 to the
    /// left and the coloured clothes can be dragged; after 10 the end animation.
    /// </summary>
    [Scene("晾衣服")]
    static void HangClothes()
    {
        Kit.Camera();
        // The hint goes from the first garment up to its place at (-6, 1.2).
        Kit.FingerTips(-6, -2.5f);

        var line = Kit.Obj("绳子");
        var colorful = Kit.Obj("彩色衣服");
        for (int i = 0; i < 10; i++)
        {
            var place = Kit.Obj("衣架" + i, line, i < 5 ? -6 + 3 * i : 15.5f + 3 * (i - 5), 1.2f);
            for (int p = 0; p < 4; p++)
                Kit.Sprite("Point" + i, place.transform, p < 2 ? -0.5f : 0.5f, p % 2 == 0 ? -0.5f : 0.5f, 0.2f, 0.2f, true).tag = "Point";

            var clothe = Kit.Sprite("Clothe" + i, i < 5 ? null : colorful.transform, -6 + 3 * (i % 5), i < 5 ? -2.5f : -4.5f, 1.6f, 1.6f);
            Kit.Body(clothe);
            Kit.Add<MoveItemClothes>(clothe, "ItemPos", place.transform);
        }

        Kit.Add<LiangYiFuMgr>(Kit.Obj("LiangYiFuMgr"), "_colorfulClothe", colorful, "_moveObj", line);
        PauseMenu();
    }
}
