/*
 * Runs the ironing-and-folding level over two arrays. "NEXT_CLOTHE" destroys the current ironing
 * garment and activates the next; after the last one, the folding object is shown three seconds
 * later. "NEXT_STEP" with key "叠衣服" slides the current folded garment to x = -17, then brings the
 * next one to x = 0, and at the last one finishes the level. The handlers never activate index 0
 * of either array, so the scene must show those first items.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 烫叠衣服管理类
/// </summary>
public class TangDieMgr : MonoBehaviour
{
    [SerializeField]
    GameObject[] _clothes;

    /// <summary>
    /// 衣服叠好
    /// </summary>
    [SerializeField]
    GameObject _dieClotheObj;

    [SerializeField]
    GameObject[] _dieClothes;

    int _index;

    int _dieIndex;

    private void Awake()
    {
        MessageCenter.AddMsgListener("NEXT_CLOTHE", OnNextClothe);
        MessageCenter.AddMsgListener("NEXT_STEP", OnNextStep);
    }

    private void OnDestroy()
    {
        MessageCenter.RemoveMsgListener("NEXT_CLOTHE", OnNextClothe);
        MessageCenter.RemoveMsgListener("NEXT_STEP", OnNextStep);
    }

    void Start()
    {
        Singleton<Finger_Tips>.Instance.ShowFinger(new Vector2(1f, -1f), 2f, true);
    }

    // Update is called once per frame
    void Update()
    {
        // Any left click while the finger hint is visible closes it.
        if (Input.GetMouseButtonDown(0) && Singleton<Finger_Tips>.Instance.gameObject.activeSelf)
        {
            Singleton<Finger_Tips>.Instance.CloseFinger();
        }
    }

    void OnNextClothe(MessageEntity msgEntity)
    {
        // With three garments, calls at indices 0 and 1 advance, and the call at index 2 takes the
        // else branch.
        if (_index < _clothes.Length - 1)
        {
            Destroy(_clothes[_index]);
            _index++;
            _clothes[_index].SetActive(true);

        }
        else
        {
            Destroy(_clothes[_clothes.Length - 1]);
            Singleton<WaitToDoSomething>.Instance.WaitForTimeToDo(3,
                () =>
                {
                    _dieClotheObj.SetActive(true);
                });
        }
    }

    void OnNextStep(MessageEntity msgEntity)
    {
        if (msgEntity.Key == "叠衣服")
        {
            Singleton<Tips_Touch>.Instance.Close();
            Debug.Log("下一件");
            if (_dieIndex < _dieClothes.Length - 1)
            {
                // _dieIndex is only advanced in OnPreClotheMoveComplete, after the two-second
                // slide ends.
                _dieClothes[_dieIndex].transform.DOMoveX(-17f, 2).onComplete = OnPreClotheMoveComplete;
            }
            else
            {
                // At the last folded garment nothing slides. FINISH_LEVEL is sent and the "烫叠衣服"
                // end animation is requested four seconds later.
                MessageCenter.DispatchMessage("FINISH_LEVEL", null);
                Singleton<WaitToDoSomething>.Instance.WaitForTimeToDo(4,
                    () =>
                    {
                        MessageCenter.DispatchMessage("PLAY_GAMEEND_ANIM", new MessageEntity("烫叠衣服",null));
                    });
            }
        }
    }

    void OnPreClotheMoveComplete()
    {
        // Runs when the outgoing garment reaches x = -17. It is destroyed, and the next one is
        // activated and slides from its scene position to x = 0.
        Destroy(_dieClothes[_dieIndex]);
        _dieIndex++;
        _dieClothes[_dieIndex].SetActive(true);
        _dieClothes[_dieIndex].transform.DOMoveX(0f, 2);

        Debug.Log("衣服入场音效");
        Singleton<AudioManager>.Instance.PlayEffect("抖被子", false);

    }
}
