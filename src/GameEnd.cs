/*
 * Listens for the PLAY_GAMEEND_ANIM message. For the message key, it spawns the matching
 * end-of-game animation prefab as its own child and starts three matching voice clips. Awake
 * registers the listener only on the kept instance, and OnDestroy removes it. After spawning, a
 * random entry from colors and one from BtnColors are passed to the spawned Game_Animations to
 * tint its images and skip button.
 */
using UnityEngine;

public class GameEnd : MonoBehaviour {
    public Color[] colors;
    public Color[] BtnColors;
    public GameObject[] prefAnimations;
    private GameObject _obj;
    private static GameEnd _instance;
    void Awake() {
        // A reloaded scene brings another copy: only the first one is kept and listens.
        if (_instance != null) {
            Destroy(gameObject);
            return;
        }
        _instance = this;
        MessageCenter.AddMsgListener("PLAY_GAMEEND_ANIM",OnPlayGameEndAnim);
        DontDestroyOnLoad(gameObject);
    }

    void OnDestroy() {
        MessageCenter.RemoveMsgListener("PLAY_GAMEEND_ANIM",OnPlayGameEndAnim);
    }

    /// <summary>
    /// The five keys map in order to prefAnimations[0] through prefAnimations[4], so that array
    /// needs at least five prefabs in this order.
    /// </summary>
    void OnPlayGameEndAnim(MessageEntity me) {
        switch (me.Key) {
            case "整理房间":
                _obj = Instantiate(prefAnimations[0]);
                VoiceManager.Instance.PlayVoices("整理房间1", "整理房间2", "整理房间3");
                break;
            case "清洁客厅":
                _obj = Instantiate(prefAnimations[1]);
                VoiceManager.Instance.PlayVoices("清洁客厅1", "清洁客厅2", "清洁客厅3");
                break;
            case "晾洗衣服":
                _obj = Instantiate(prefAnimations[2]);
                VoiceManager.Instance.PlayVoices("晾洗衣服1", "晾洗衣服2", "晾洗衣服3");
                break;
            case "烫叠衣服":
                _obj = Instantiate(prefAnimations[3]);
                VoiceManager.Instance.PlayVoices("烫叠衣服1", "烫叠衣服2", "烫叠衣服3");
                break;
            case "清洁厕所":
                _obj = Instantiate(prefAnimations[4]);
                VoiceManager.Instance.PlayVoices("清洁厕所1", "清洁厕所2", "清洁厕所3");
                break;
            default:
                break;
        }
        // Passing false keeps the prefab's local position, rotation and scale under this object
        // instead of preserving its world placement.
        _obj.transform.SetParent(transform,false);
        // Integer Random.Range excludes the upper bound, so with three colors the index is 0, 1 or
        // 2.
        int colorIndex = Random.Range(0,colors.Length);
        int btnColorIndex = Random.Range(0, BtnColors.Length);
        // An empty array skips tinting, which leaves the prefab's own colors in place.
        if (colors.Length != 0) {
            _obj.GetComponent<Game_Animations>().SetColor(colors[colorIndex]);
        }
        if (BtnColors.Length != 0)
        {
            _obj.GetComponent<Game_Animations>().SetBtnColor(BtnColors[btnColorIndex]);
        }
        
    }
}
