using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Wash clothes: sort 6 coloured and 3 white clothes into their baskets; then drag a pile into
    /// the washer, tap the detergent cap, drag the detergent to its slot and press start; the
    /// chosen machine works and 晾衣服 loads.
    /// </summary>
    [Scene("洗衣服")]
    static void WashClothes()
    {
        Kit.Camera();
        Kit.Obj("TipsManager").AddComponent<TipsManager>();
        Kit.FingerTips(-7, 1.5f);

        // Sorting: the hint goes from the first coloured garment to the coloured basket at (7, -2.4).
        var sort = Kit.Obj("衣服分类");
        WashBasket("白色衣筐", sort.transform, 2.5f, "BaiKuangCol");
        WashBasket("彩色衣筐", sort.transform, 7, "CaiKuangCol");
        for (int i = 0; i < 6; i++) WashClothe<MoveItemColorClothe>("彩衣" + (i + 1), sort.transform, -7 + 1.5f * i, 1.5f, 1.2f, 1.2f);
        for (int i = 0; i < 3; i++) WashClothe<MoveItemWhiteClothe>("白衣" + (i + 1), sort.transform, -7 + 1.5f * i, -1, 1.2f, 1.2f);

        // Washing (shown once sorted): the two piles (the hint goes from (-4.8, -4.1) to the
        // washer's door at (4, -2.2)), a machine per pile with its 内部, the cap on the detergent
        // slot, the detergent and the start button, placed where OnMachineStart puts them under 内部.
        var wash = Kit.Inactive(Kit.Obj("放入洗衣机"));
        var color = WashClothe<MoveItemColorClothe>("彩色衣服", wash.transform, -4.8f, -4.1f, 2, 1.5f);
        var white = WashClothe<MoveItemWhiteClothe>("白色衣服", wash.transform, -1.5f, -4.1f, 2, 1.5f);
        var door = Kit.Sprite("洗衣机门", wash.transform, 4, -2.2f, 2.5f, 2.5f, true);
        door.tag = "XiYiJiCol";
        GameObject Machine(string name)
        {
            var m = Kit.Inactive(Kit.Sprite(name, wash.transform, 4, -1));
            Kit.Armature(m, "Close", 0.5f, "Work", 2f, "StaticOpenFill", 1f);
            Kit.Obj("内部", m);
            return m;
        }
        var whiteMachine = Machine("白色洗衣机");
        var colorMachine = Machine("彩色洗衣机");
        Kit.Sprite("洗衣液口", wash.transform, 1.4f, 2.35f, 1, 1, true).tag = "XiYiYeCol";
        var gaiZi = Kit.Sprite("盖子", wash.transform, 1.4f, 2.35f, 1, 0.6f);
        gaiZi.transform.position = new Vector3(1.4f, 2.35f, -1);
        var xiYiYe = Kit.Sprite("洗衣液", wash.transform, -5, 2.5f, 1, 1.5f);
        Kit.Body(xiYiYe);
        Kit.Armature(xiYiYe, "PourAll", 2f);
        var start = Kit.Sprite("开始按钮", wash.transform, 6.45f, 2.18f, 1, 1);
        start.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("按钮未按");

        Kit.Add<XiYiFuMgr>(Kit.Obj("XiYiFuMgr"), "_yiFuFenLei", sort, "_washingClothe", wash,
            "_whiteMachine", whiteMachine, "_colorMachine", colorMachine,
            "_whiteTrans", white.transform, "_colorTrans", color.transform, "_colTrans", door.transform,
            "_gaiZi", gaiZi, "_xiYiYe", xiYiYe, "_startObj", start);
        PauseMenu();
    }

    /// <summary>A basket: a tagged trigger with the Pos the sorted clothes shrink into.</summary>
    static void WashBasket(string name, Transform parent, float x, string tag)
    {
        var basket = Kit.Sprite(name, parent, x, -2.4f, 3, 2, true);
        basket.tag = tag;
        Kit.Obj("Pos", basket, 0, 0.3f);
    }

    /// <summary>A draggable garment or pile: sprite, polygon collider, kinematic body and its script.</summary>
    static GameObject WashClothe<T>(string name, Transform parent, float x, float y, float w, float h) where T : MoveItemBase
    {
        var go = Kit.Sprite(name, parent, x, y);
        go.transform.position = new Vector3(go.transform.position.x, go.transform.position.y, -1);
        go.AddComponent<PolygonCollider2D>().size = new Vector2(w, h);
        Kit.Body(go);
        go.AddComponent<T>();
        return go;
    }
}
