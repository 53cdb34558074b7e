/*
 * Manages the washing level from sorting clothes to the wash cycle, advancing on messages in
 * order. "衣服分类" counts sorted items by key until at least three white and six coloured have
 * arrived, then finishes sorting and shows the washing stage five seconds later. "洗衣服" keeps the
 * chosen machine, destroys the other colour's clothes object found by name and gives the lid a
 * MoveItemGaiZi. "加洗衣液" makes the detergent draggable, and "倒完洗衣液" adds a StartButton. "开启洗衣机"
 * moves the lid and button into the machine and plays its work animation, whose completion loads
 * the next scene.
 */
using DragonBones;
using UnityEngine;

/// <summary>
/// 洗衣服管理类
/// </summary>
public class XiYiFuMgr : MonoBehaviour
{
    [SerializeField]
    GameObject _yiFuFenLei;

    /// <summary>
    /// 移动物体集合
    /// </summary>
    MoveItemBase[] _clothes;

    private int _whiteCount;

    private int _colorCount;

    [SerializeField]
    GameObject _washingClothe;

    [SerializeField]
    GameObject _whiteMachine;

    [SerializeField]
    GameObject _colorMachine;

    [SerializeField]
    Transform _whiteTrans;

    [SerializeField]
    Transform _colorTrans;

    [SerializeField]
    Transform _colTrans;

    [SerializeField]
    GameObject _gaiZi;

    [SerializeField]
    GameObject _xiYiYe;

    [SerializeField]
    GameObject _startObj;

    bool _isRun;

    void Awake()
    {
        MessageCenter.AddMsgListener("衣服分类", OnYiFuFenLei);
        MessageCenter.AddMsgListener("洗衣服", OnXiYiFu);
        MessageCenter.AddMsgListener("加洗衣液", OnJiaXiYiYe);
        MessageCenter.AddMsgListener("倒完洗衣液", OnXYYFinished);
        MessageCenter.AddMsgListener("开启洗衣机", OnMachineStart);
    }

    // Start is called before the first frame update
    void Start()
    {
        Singleton<Finger_Tips>.Instance.ShowFinger(new Vector2(7f, -2.4f), 2f, true);

    }

    private void OnDestroy()
    {
        MessageCenter.RemoveMsgListener("衣服分类", OnYiFuFenLei);
        MessageCenter.RemoveMsgListener("洗衣服", OnXiYiFu);
        MessageCenter.RemoveMsgListener("加洗衣液", OnJiaXiYiYe);
        MessageCenter.RemoveMsgListener("倒完洗衣液", OnXYYFinished);
        MessageCenter.RemoveMsgListener("开启洗衣机", OnMachineStart);
    }


    /// <summary>
    /// 衣服分类完成
    /// </summary>
    /// <param name="msgEntity"></param>
    private void OnYiFuFenLei(MessageEntity msgEntity)
    {
        // Any key other than "White" counts as coloured, including a null key.
        if ("White" == msgEntity.Key)
            _whiteCount++;
        else
            _colorCount++;

        // Completion needs both counts at once, for example three white and six coloured in any
        // order.
        if (_whiteCount >= 3 && _colorCount >= 6)
        {
            Debug.Log("衣服分类完成");
            MessageCenter.DispatchMessage("FINISH_LEVEL", new MessageEntity(null, 1));
            Singleton<WaitToDoSomething>.Instance.WaitForTimeToDo(5,
            () =>
            {
                _yiFuFenLei.SetActive(false);
                Singleton<TipsManager>.Instance.Clear();
                _washingClothe.SetActive(true);
                Singleton<Finger_Tips>.Instance.ShowFinger(new Vector2(-4.8f, -4.1f), new Vector2(4f, -2.2f)
                   , 1.5f, true);
            });

        }
    }

    /// <summary>
    /// 洗衣服
    /// </summary>
    /// <param name="msgEntity"></param>
    private void OnXiYiFu(MessageEntity msgEntity)
    {
        Singleton<TipsManager>.Instance.Clear();
        if (msgEntity.Key == "White")
        {
            // GameObject.Find only matches active objects, so the coloured clothes object must be
            // active here or nothing is destroyed.
            Destroy(GameObject.Find("彩色衣服"));
            _whiteMachine.SetActive(true);
            _colorMachine.SetActive(false);

            // The door-close sound, animation, lid hint and lid drag component follow 0.3 s after
            // the machine is shown.
            Singleton<WaitToDoSomething>.Instance.WaitForTimeToDo(0.3f,
            () =>
            {
                Debug.Log("洗衣机关门音效");
                Singleton<AudioManager>.Instance.PlayEffect("门打开", false);
                _whiteMachine.GetComponent<UnityArmatureComponent>().animation.Play("Close", 1);
                Singleton<TipsManager>.Instance.Show(_gaiZi.transform, 1);
                _gaiZi.AddComponent<MoveItemGaiZi>();
            });
        }
        else
        {
            Destroy(GameObject.Find("白色衣服"));
            _colorMachine.SetActive(true);
            _whiteMachine.SetActive(false);
            Singleton<WaitToDoSomething>.Instance.WaitForTimeToDo(0.3f,
            () =>
            {
                Debug.Log("洗衣机关门音效");
                Singleton<AudioManager>.Instance.PlayEffect("门打开", false);
                _colorMachine.GetComponent<UnityArmatureComponent>().animation.Play("Close", 1);
                Singleton<TipsManager>.Instance.Show(_gaiZi.transform, 1);
                _gaiZi.AddComponent<MoveItemGaiZi>();
            });
        }
    }

    void OnJiaXiYiYe(MessageEntity msgEntity)
    {
        Singleton<TipsManager>.Instance.Show(_xiYiYe.transform, 2);
        _xiYiYe.AddComponent<MoveItemXiYiYe>();
    }

    void OnXYYFinished(MessageEntity msgEntity)
    {
        Singleton<TipsManager>.Instance.Show(_startObj.transform, 1);
        _startObj.AddComponent<StartButton>();

    }

    void OnMachineStart(MessageEntity msgEntity)
    {
        // The white machine is used when active, otherwise the coloured one, matching the choice
        // made in OnXiYiFu.
        GameObject xiYiObj = _whiteMachine.activeSelf ? _whiteMachine : _colorMachine;
        // The lid and button are reparented under the machine's "内部" child at fixed local offsets,
        // so they follow that child's transform.
        _gaiZi.transform.SetParent(xiYiObj.transform.Find("内部"));
        _gaiZi.transform.localPosition = new Vector3(-2.6f, 3.35f, 0);

        _startObj.transform.SetParent(xiYiObj.transform.Find("内部"));
        _startObj.transform.localPosition = new Vector3(2.45f, 3.18f, 0);

        // "Work" plays twice, so COMPLETE fires once both loops end.
        xiYiObj.GetComponent<UnityArmatureComponent>().animation.Play("Work", 2);
        xiYiObj.GetComponent<UnityArmatureComponent>().AddDBEventListener(EventObject.COMPLETE, OnAnimationFinish);

        Debug.Log("洗衣机工作音效");
        Singleton<AudioManager>.Instance.PlayEffect("洗衣", true);

    }

    void OnAnimationFinish(string type, EventObject eventObject)
    {
        // _isRun lets the finish sequence run once, even when COMPLETE fires again, for example
        // after the single "StaticOpenFill" play started below on the same armature.
        if (type == EventObject.COMPLETE && !_isRun)
        {
            Debug.Log("停止洗衣机工作音效");
            Singleton<AudioManager>.Instance.StopEffect("洗衣");

            Debug.Log("洗衣机开门音效");
            Singleton<AudioManager>.Instance.PlayEffect("门打开", false);
            _startObj.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("按钮未按");

            GameObject xiYiObj = _whiteMachine.activeSelf ? _whiteMachine : _colorMachine;
            xiYiObj.GetComponent<UnityArmatureComponent>().animation.Play("StaticOpenFill", 1);

            MessageCenter.DispatchMessage("FINISH_LEVEL", null);

            Singleton<WaitToDoSomething>.Instance.WaitForTimeToDo(5,
            () =>
            {
                // Five seconds after FINISH_LEVEL, the "晾衣服" scene is loaded through SceneMgr.
                NormalSingleton<SceneMgr>.Instance.LoadNextScene("晾衣服");
            });

            _isRun = true;
        }
    }


    void SetWashingClotheTips()
    {
        // Shows hints on both clothes piles and a downward hint rotated 180 at _colTrans.
        Singleton<TipsManager>.Instance.Show(_colorTrans, 1);
        Singleton<TipsManager>.Instance.Show(_whiteTrans, 1);
        Singleton<TipsManager>.Instance.Show(_colTrans, Vector3.down, 180);
    }
}
