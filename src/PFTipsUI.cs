/*
 * Shows a tutorial at the start of levels 0, 5 and 9, once per run of the app, since the flags are
 * static. It turns on the mask, child 0 and the first tip child. Each mouse press slides the
 * current tip to x -2000, hides it, and shows the next one. When _index reaches _maxIndex, the
 * whole object is hidden. Level 0 shows children 1, 2 and 3 and plays voices on reaching 2 and 3.
 * Level 5 shows only child 4. Level 9 shows children 5 through childCount - 2.
 */
using UnityEngine;
using DG.Tweening;

public class PFTipsUI : MonoBehaviour {
    private static bool Tips1;
    private static bool Tips2;
    private static bool Tips3;

    private bool _isTipsUI;
    private int _index;
    private int _maxIndex;
    [SerializeField]
    private Transform _tips;//箱子提示
    [SerializeField]
    private GameObject _playerTips;//遮罩

    private void Start() {
        switch (PlayerPrefs.GetInt("PFLevelIndex")) {
            case 0:
                if (Tips1) { return; }
                Tips1 = true;
                _index = 1;
                _maxIndex = 4;
                // Loops the box hint back and forth five units forever on the first level.
                _tips.DOLocalMoveX(_tips.position.x + 5, 1).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
                SetTipsUI();
                VoiceManager.Instance.PlayVoices("拖动手指移动箱子");
                break;
            case 5:
                if (Tips2) { return; }
                Tips2 = true;
                _index = 4;
                _maxIndex = 5;
                SetTipsUI();
                VoiceManager.Instance.PlayVoices("跷跷板，物品掉落在跷跷板上可以产生不同的效果哦");
                break;
            case 9:
                if (Tips3) { return; }
                Tips3 = true;
                _index = 5;
                _maxIndex = transform.childCount - 1;
                SetTipsUI();
                VoiceManager.Instance.PlayVoices("炸弹可以炸开旁边所有的物品");
                break;
        }
    }

    private void SetTipsUI() {
        _playerTips.SetActive(true);
        transform.GetChild(0).gameObject.SetActive(true);
        _isTipsUI = true;
        transform.GetChild(_index).gameObject.SetActive(true);
    }

    private void Update() {
        if (!_isTipsUI) { return; }
        if (Input.GetMouseButtonDown(0)) {

            Transform tips = transform.GetChild(_index);
            tips.DOLocalMoveX(-2000, 0.5f).onComplete = () => {
                tips.gameObject.SetActive(false);
            };
            _index++;
            // Checked before the next child is shown, so child _maxIndex itself is never shown.
            if (_index >= _maxIndex) {
                gameObject.SetActive(false);
                return;
            }
            if (_index == 2) {
                VoiceManager.Instance.PlayVoices("双击箱子放到合适的位置");
            }
            if (_index == 3) {
                VoiceManager.Instance.PlayVoices("利用箱子和其他物体的掩护避开太阳伤害");
            }
            transform.GetChild(_index).gameObject.SetActive(true);
            transform.GetChild(_index).DOLocalMoveX(0, 0.5f);
        }
    }
}
