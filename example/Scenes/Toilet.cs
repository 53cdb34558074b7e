/*
 * Builds the toilet-cleaning scene out of four stage objects: the unclog stage, active from the
 * start, and the scrub, rinse and wipe stages, created inactive. All four go to CeSuoMgr together
 * with the two fading overlays and the hose. ToiletOverlay supplies the invisible cleaner and
 * water layers. ToiletWiper builds the brush and the cloth, each above its own grid of dirty
 * marks.
 */
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// 清洁厕所: unclog (FingerTouchControl swipes down then up, the camera zooming with
    /// HoldClickCtrl while held), spray the cleaner 4 s, scrub 9 spots, rinse 4 s, wipe 9 water marks.
    /// </summary>
    [Scene("清洁厕所")]
    static void Toilet()
    {
        var cam = Kit.Camera(5.3f);
        Kit.Sprite("MaTong", null, 0, -1);

        var tong = Kit.Obj("TongCeSuo");
        Kit.Sprite("MaTongGun", tong.transform, 0, -1, 1.5f, 2).AddComponent<MaTongGun>();
        // Each press can finish only one step, so the downward swipe and the upward swipe need two
        // separate presses; HoldClickCtrl on the camera reads this gesture's curMoveLength while
        // the finger is held.
        var gesture = Kit.Add<FingerTouchControl>(tong, "_steps", new[] { MoveType.down, MoveType.up }, "_key", "通厕所");
        Kit.Add<HoldClickCtrl>(cam.gameObject, "_fingerTouch", gesture);

        var shua = Kit.Inactive(Kit.Obj("ShuaCeSuo"));
        var cleaner = ToiletOverlay("JieCeYe", shua);
        var bottle = Kit.Sprite("PenJieCeYe", shua.transform, 2, -3, 1, 1.5f);
        // PenJieCeYe gets the overlay's SpriteRenderer, while CeSuoMgr gets the same overlay as a
        // GameObject through _staticJieCeYe.
        Kit.Add<PenJieCeYe>(bottle, "_jieCeYe", cleaner.GetComponent<SpriteRenderer>(),
            "_particle", Kit.Obj("Spray", bottle).AddComponent<ParticleSystem>());
        var bubbles = Kit.Inactive(Kit.Obj("Bubble", shua, 0, -1));
        var scrub = Kit.Inactive(Kit.Obj("QuChuWuZi", shua));
        // The Scrub armature is built on the shared Bubble object, which PenShui also receives
        // below.
        Kit.Add<CaCeSuoCol>(ToiletWiper("Brush", scrub), "_bubbleBone", Kit.Armature(bubbles, "Scrub", 1f));

        var chong = Kit.Inactive(Kit.Obj("ChongCeSuo"));
        var water = ToiletOverlay("ShuiZhu", chong);
        var hose = Kit.Sprite("ShuiGuan", chong.transform, 2, -3, 1.5f, 1.5f);
        Kit.Obj("水管头", hose, -0.5f, 0.5f);
        Kit.Add<PenShui>(hose, "_spriteShui", water.GetComponent<SpriteRenderer>(), "_bubble", bubbles,
            "_particle", Kit.Obj("Water", hose).AddComponent<ParticleSystem>());

        var wipe = Kit.Inactive(Kit.Obj("CaShuiZi"));
        ToiletWiper("Cloth", wipe).AddComponent<CaShuiZiCol>();

        Kit.Add<CeSuoMgr>(Kit.Obj("CeSuoMgr"), "_tongCeSuoObj", tong, "_shuaCeSuoObj", shua, "_staticJieCeYe", cleaner,
            "_quChuWuZiObj", scrub, "_ChongCeSuoObj", chong, "_ShuiGuanObj", hose, "_staticShuiZhu", water, "_CaShuiZiObj", wipe);
        Kit.Obj("Tips_Touch").AddComponent<Tips_Touch>();
        PauseMenu();
    }

    /// <summary>A layer over the toilet that fades in (transparent at first).</summary>
    static GameObject ToiletOverlay(string name, GameObject parent)
    {
        var go = Kit.Sprite(name, parent.transform, 0, -1);
        // Color.clear has alpha 0, so the layer is invisible until its colour is raised.
        go.GetComponent<SpriteRenderer>().color = Color.clear;
        return go;
    }

    /// <summary>
    /// A draggable trigger resting at (2, -4), above 9 DirtyCollider marks in a 3x3 grid
    /// (x = -1..1, y = 0..-2).
    /// </summary>
    static GameObject ToiletWiper(string name, GameObject parent)
    {
        // Index i maps to column i % 3 and row i / 3; for example i = 4 gives (0, -1), the centre,
        // and i = 8 gives (1, -2).
        for (int i = 0; i < 9; i++)
            Kit.Sprite("Dirty" + i, parent.transform, -1 + i % 3, -(i / 3), 0.4f, 0.4f, true).tag = "DirtyCollider";
        var go = Kit.Sprite(name, parent.transform, 2, -4, 0.8f, 0.8f, true);
        // Sets the world position, so the wiper sits at (2, -4) with z = -1 whatever the parent's
        // placement.
        go.transform.position = new Vector3(2, -4, -1);
        Kit.Body(go);
        go.AddComponent<MoveItemBase>();
        return go;
    }
}
