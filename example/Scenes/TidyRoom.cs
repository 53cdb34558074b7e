using UnityEngine;

public static partial class Scenes
{
    /// <summary>The five places of the tidy room, one per item type, along the bottom.</summary>
    public static readonly (ItemType type, float x, float y)[] TidyPlaces =
    {
        (ItemType.硬币, -2.2f, -3.5f), (ItemType.发夹, -1.1f, -3.5f), (ItemType.蜡笔, 0, -3.5f),
        (ItemType.尺子, 1.1f, -3.5f), (ItemType.笔记本, 2.2f, -3.5f),
    };

    /// <summary>
    /// The 14 items: type, position and group (-1 shown from the start, else SetItemState.Items[group],
    /// revealed at 3, 6, 10 and 12 items put away).
    /// </summary>
    public static readonly (ItemType type, float x, float y, int group)[] TidyItems =
    {
        (ItemType.硬币, -2.2f, 3.5f, -1), (ItemType.蜡笔, 0, 3.5f, -1), (ItemType.笔记本, 2.2f, 3.5f, -1),
        (ItemType.发夹, -1.1f, 3.5f, 0), (ItemType.尺子, 1.1f, 3.5f, 0), (ItemType.硬币, -2.2f, 2.5f, 0),
        (ItemType.蜡笔, -1.1f, 2.5f, 1), (ItemType.笔记本, 0, 2.5f, 1), (ItemType.发夹, 1.1f, 2.5f, 1), (ItemType.硬币, 2.2f, 2.5f, 1),
        (ItemType.尺子, -2.2f, 1.5f, 2), (ItemType.蜡笔, 2.2f, 1.5f, 2),
        (ItemType.笔记本, -2.2f, 0.5f, 3), (ItemType.发夹, 2.2f, 0.5f, 3),
    };

    /// <summary>
    /// Tidy the room: SetItemState with its name banner and hidden item groups, 14 draggable items
    /// (Item + MoveItemBase, each with its type's place as ItemPos), the hint finger, the level intro
    /// animation with its voices and the tappable DaBao.
    /// </summary>
    [Scene("整理房间入口")]
    static void TidyRoom()
    {
        Kit.Camera();
        var room = Kit.Obj("Room");
        var places = new Transform[TidyPlaces.Length];
        for (int i = 0; i < places.Length; i++)
            places[i] = Kit.Sprite("Pos_" + TidyPlaces[i].type, room.transform, TidyPlaces[i].x, TidyPlaces[i].y, 0.8f, 0.8f, true).transform;

        var groups = new GameObject[4];
        for (int g = 0; g < groups.Length; g++) groups[g] = Kit.Inactive(Kit.Obj("Items" + g, room));
        int[] counts = new int[5];
        foreach (var (type, x, y, group) in TidyItems)
        {
            var go = Kit.Sprite(type.ToString() + ++counts[(int)type], group < 0 ? room.transform : groups[group].transform, x, y, 0.6f, 0.6f);
            go.transform.localPosition = new Vector3(x, y, -1);
            Kit.Body(go);
            Kit.Add<Item>(go, "ItemType", type, "Name", go.name);
            Kit.Add<MoveItemBase>(go, "ItemPos", places[(int)type]);
        }

        // Hint: a finger that slides from the first item towards its place.
        Kit.FingerTips(TidyItems[0].x, TidyItems[0].y);

        // DaBao: Head explains, Body laughs.
        var dabao = Kit.Obj("DaBao", room, 0, -1.5f);
        Kit.Armature(dabao, "Idle", 2f, "Explain", 2f, "Laugh", 1.5f);
        Kit.Sprite("Head", dabao.transform, 0, 0.6f, 0.8f, 0.6f);
        Kit.Sprite("Body", dabao.transform, 0, -0.3f, 1f, 1.2f);
        dabao.AddComponent<DaBaoAnimCtrl>();

        // Level intro: plays once, then loops until its voices have ended, then goes.
        var intro = Kit.Obj("LevelAnim");
        Kit.Armature(Kit.Obj("Armature", intro), "Step", 2f);
        Kit.Add<LevelAnimCtrl>(intro, "AnimName", "Step", "AudioNames", new[] { "整理房间1", "整理房间2", "整理房间3" });

        // The item type banner, hidden until an item of a new type is put away.
        var canvas = Kit.Canvas("ItemCanvas");
        var banner = Kit.Image("ItemName", canvas.transform, 0, 700, 500, 150);
        banner.color = new Color(1, 1, 1, 0);
        var name = Kit.Text("Text", banner.transform);
        name.color = new Color(0, 0, 0, 0);
        Kit.Add<SetItemState>(Kit.Obj("SetItemState"), "_img", banner, "Items", groups);

        PauseMenu();
    }
}
