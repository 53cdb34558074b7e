/*
 * Drives the intro cartoon: a skip button with a random colour and a localized sprite, a one-shot
 * Step animation and four voice clips. Finishing the animation or pressing skip hides the cartoon
 * and skip button, shows the three menu canvases and dispatches ShowMoreGameItem.
 */
using UnityEngine;
using UnityEngine.UI;
using DragonBones;

public class UICartoonMgr : MonoBehaviour {

    [SerializeField]
    private GameObject _tgCanvas;
    [SerializeField]
    private GameObject _xyCanvas;
    [SerializeField]
    private GameObject _startCanvas;
    [SerializeField]
    private Button _btnSkip;
    [SerializeField]
    private Color[] _colors;

    private UnityArmatureComponent _bone;

    void Start()
    {
        // The integer Random.Range excludes its maximum, so the index lies in 0 to Length-1;
        // _colors must hold at least one colour.
        int rangeNum = Random.Range(0, _colors.Length);
        _btnSkip.gameObject.GetComponent<Image>().color = _colors[rangeNum];
        _btnSkip.gameObject.GetComponent<Image>().sprite = LanguageLocalization.GetSprite("跳过");
        _btnSkip.onClick.AddListener(OnBtnSkipClick);
        _bone = GetComponentInChildren<UnityArmatureComponent>();
        _bone.animation.Play("Step", 1);

        _bone.AddDBEventListener(EventObject.COMPLETE, OnAnimComplete);

        VoiceManager.Instance.PlayVoices(new string[] { "入口_大家好","入口1","入口2", "入口3"});
    }

    private void OnBtnSkipClick()
    {
        // Only the skip path cancels the queued voices, since a natural finish has already played
        // them.
        VoiceManager.Instance.StopDelayCallVoices();
        _btnSkip.gameObject.SetActive(false);
        this.gameObject.SetActive(false);
        _tgCanvas.SetActive(true);
        _xyCanvas.SetActive(true);
        _startCanvas.SetActive(true);
        MessageCenter.DispatchMessage("ShowMoreGameItem", null);
    }

    void OnAnimComplete(string type, EventObject eventObject)
    {
        _btnSkip.gameObject.SetActive(false);
        this.gameObject.SetActive(false);
        _tgCanvas.SetActive(true);
        _xyCanvas.SetActive(true);
        _startCanvas.SetActive(true);
        MessageCenter.DispatchMessage("ShowMoreGameItem", null);
    }

}
