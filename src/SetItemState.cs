/*
 * Counts "FINISH_ONE_ITEM" messages for the room-tidying level. Cumulative thresholds reveal Items
 * one at a time. Fourteen messages send "FINISH_LEVEL", and three seconds later the end animation.
 * The first time each ItemType appears, its localized name fades in on _img, and every message
 * plays a sound chosen by type.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SetItemState : MonoBehaviour
{
    [SerializeField] private Image _img;
    public GameObject[] Items;
    private Text _txtName;
    private int[] _countArr;
    private int _index;
    private int _count;
    private int _score;
    private List<ItemType> _itemTypeList = new List<ItemType>();

    private void Awake()
    {
        MessageCenter.AddMsgListener("FINISH_ONE_ITEM", OnFinishOneItem);       
    }

    private void OnDestroy()
    {
        MessageCenter.RemoveMsgListener("FINISH_ONE_ITEM", OnFinishOneItem);
    }

    void Start()
    {
        _txtName = _img.GetComponentInChildren<Text>();
        // Cumulative thresholds: the 3rd, 6th, 10th and 12th messages reveal Items[0] to Items[3].
        // The 100 lies beyond the 14 that end the level.
        _countArr = new int[] { 3, 6, 10, 12, 100 };
        Singleton<Finger_Tips>.Instance.ShowFinger(new Vector2(-7.22f, -2.7f), 2f);
    }

    private void OnFinishOneItem(MessageEntity msgEntity)
    {        
        _count++;
        _score++;
        // _index advances by one at most per message, so each message reveals at most one entry.
        if (_count >= _countArr[_index])
        {
            Items[_index].SetActive(true);
            _index++;
        }

        if (_score >= 14)
        {
            MessageCenter.DispatchMessage("FINISH_LEVEL");
            Singleton<WaitToDoSomething>.Instance.WaitForTimeToDo(3, () =>
            {
                MessageCenter.DispatchMessage("PLAY_GAMEEND_ANIM", new MessageEntity("整理房间"));
            });
        }
        
        // The first payload value must be a GameObject that has an Item component.
        GameObject go = msgEntity.Value[0] as GameObject;
        Item item = go.GetComponent<Item>();
        // _itemTypeList makes each type's name appear only once per level.
        if (!_itemTypeList.Contains(item.ItemType))
        {
            _txtName.text = LanguageLocalization.GetLanguage(item.ItemType.ToString());
            _img.DOFade(1, 1);
            _txtName.DOFade(1, 1);
            // The one second wait matches the fade-in, so the label is fully shown before it fades
            // out over 0.5 seconds.
            Singleton<WaitToDoSomething>.Instance.WaitForTimeToDo(1.0f, () =>
            {
                _img.DOFade(0, 0.5f);
                _txtName.DOFade(0, 0.5f);
            });
            _itemTypeList.Add(item.ItemType);
        }

        if (item != null)
        {
            // Types without a case play no sound.
            switch (item.ItemType)
            {
                case ItemType.硬币:
                    Debug.Log("播放硬币音效");
                    //音频
                    Singleton<AudioManager>.Instance.PlayEffect("金币2");
                    break;
                case ItemType.发夹:
                    Debug.Log("播放发夹音效");
                    Singleton<AudioManager>.Instance.PlayEffect("其他物品1");
                    break;
                case ItemType.蜡笔:
                    Debug.Log("播放蜡笔音效");
                    Singleton<AudioManager>.Instance.PlayEffect("其他物品2");
                    break;
                case ItemType.尺子:
                    Debug.Log("播放尺子音效");
                    Singleton<AudioManager>.Instance.PlayEffect("其他物品3");
                    break;
                case ItemType.笔记本:
                    Debug.Log("播放笔记本音效");
                    // This shares the "其他物品2" effect with the 蜡笔 case.
                    Singleton<AudioManager>.Instance.PlayEffect("其他物品2");
                    break;
                default:
                    break;
            }
        }
    }
}
