/*
 * A static flag persists across scene reloads, so only the first load shows the cartoon canvas.
 * Later loads show the three menu canvases directly. Start plays BGM1 through AudioManager.
 */
using UnityEngine;


public class EntranceMgr:MonoBehaviour
{
    [SerializeField]
    private GameObject _tgCanvas;
    [SerializeField]
    private GameObject _xyCanvas;
    [SerializeField]
    private GameObject _cartoonCanvas;
    [SerializeField]
    private GameObject _StartCanvas;

    static bool _isPlayCartoon = false;



    void Awake()
    {
        if (_isPlayCartoon == false)
        {
            _cartoonCanvas.SetActive(true);
            _isPlayCartoon = true;
        }
        else
        {
            _tgCanvas.SetActive(true);
            _xyCanvas.SetActive(true);
            _StartCanvas.SetActive(true);
        }
        
    }

    void Start()
    {
        Singleton<AudioManager>.Instance.PlayBGM("BGM1");
    }
}
