using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Penguin level buttons: the star save (PFJsonConfig) and fifteen PFLevelBtn buttons, each with
    /// an armature (slot "0" shows the number; Unlock1..3 and Static1..3 show the stars). Only level 1
    /// is authored clickable; the others wait for PFLevelBtn to unlock them from PlayerPrefs.
    /// </summary>
    [Scene("物理消消乐关卡")]
    static void PenguinLevelButtons()
    {
        Kit.Camera();
        PauseMenu();
        Kit.Obj("PFJsonConfig").AddComponent<PFJsonConfig>();
        var canvas = Kit.Canvas("PFLevelCanvas");
        for (int i = 0; i < 15; i++)
        {
            var btn = Kit.Button("Level" + (i + 1), canvas.transform, null, -400 + i % 5 * 200, 400 - i / 5 * 300, 160, 160);
            btn.interactable = i == 0;
            Kit.Armature(Kit.Obj("Num", btn.gameObject), "Unlock1", 1f, "Unlock2", 1f, "Unlock3", 1f, "Static1", 1f, "Static2", 1f, "Static3", 1f);
            Kit.Add<PFLevelBtn>(btn.gameObject, "LevelIndex", i + 1);
        }
    }
}
