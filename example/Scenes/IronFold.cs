using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// 烫叠衣服: three clothes to iron, each with its own iron (CleanClothesCol) and 10 ClothesCol
    /// points; then three folded clothes, each folded with the swipes of its FingerTouchControl
    /// (key 叠衣服), the next sliding in from the right.
    /// </summary>
    [Scene("烫叠衣服")]
    static void IronFold()
    {
        Kit.Camera();
        var steam = Kit.Obj("IronSteam");
        steam.AddComponent<ParticleSystem>();
        Kit.Add<DestroyAfterTime>(steam, "DelayTime", 1f);
        Host.Prefab(steam);

        var clothes = new GameObject[3];
        for (int i = 0; i < clothes.Length; i++)
        {
            var clothe = Kit.Obj("Clothe" + i);
            Kit.Sprite("Shirt", clothe.transform, 0, 0);
            var wrinkles = Kit.Sprite("Wrinkles", clothe.transform, 0, 0);
            // Two rows of five points: y = 1 and y = -1, x = -2..2.
            for (int p = 0; p < 10; p++)
                Kit.Sprite("Point" + p, clothe.transform, -2 + p % 5, p < 5 ? 1 : -1, 0.4f, 0.4f, true).tag = "ClothesCol";
            // The iron rests at (2, -4), drawn above the points (z = -1) so a press takes it.
            var iron = Kit.Sprite("Iron", clothe.transform, 2, -4, 1, 1, true);
            iron.transform.position = new Vector3(2, -4, -1);
            Kit.Body(iron);
            iron.AddComponent<MoveItemBase>();
            Kit.Add<CleanClothesCol>(iron, "sr", wrinkles.GetComponent<SpriteRenderer>(), "_goPrePs", steam);
            clothes[i] = i == 0 ? clothe : Kit.Inactive(clothe);
        }

        // Folding: swipe right (left sleeve in), left (right sleeve in), up (bottom up).
        var fold = Kit.Inactive(Kit.Obj("DieClothes"));
        var folded = new GameObject[3];
        for (int i = 0; i < folded.Length; i++)
        {
            var f = Kit.Sprite("DieClothe" + i, fold.transform, i == 0 ? 0 : 17, 0);
            Kit.Add<FingerTouchControl>(f, "_steps", new[] { MoveType.right, MoveType.left, MoveType.up }, "_key", "叠衣服");
            folded[i] = i == 0 ? f : Kit.Inactive(f);
        }
        Kit.Add<TangDieMgr>(Kit.Obj("TangDieMgr"), "_clothes", clothes, "_dieClotheObj", fold, "_dieClothes", folded);

        // The finger hint starts on the iron and moves to the clothe.
        Kit.FingerTips(2, -4);
        Kit.Obj("Tips_Touch").AddComponent<Tips_Touch>();
        PauseMenu();
    }
}
