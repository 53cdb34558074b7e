/*
 * Acts as the washing machine's start switch. The first click clears hints, swaps in the pressed
 * sprite loaded from Resources and sends "开启洗衣机". _isRun makes every later click do nothing.
 */
using DragonBones;
using UnityEngine;

/// <summary>
/// 开启按钮
/// </summary>
public class StartButton : MonoBehaviour
{
    SpriteRenderer _sprite;

    bool _isRun;
    // Start is called before the first frame update
    void Start()
    {
        _sprite = GetComponent<SpriteRenderer>();
    }

    private void OnMouseDown()
    {
        if (!_isRun)
        {
            Debug.Log("洗衣机开关音效");
            Singleton<TipsManager>.Instance.Clear();
            _sprite.sprite = Resources.Load<Sprite>("按钮按下");
            MessageCenter.DispatchMessage("开启洗衣机", null);

            _isRun = true;
        }

    }
}
