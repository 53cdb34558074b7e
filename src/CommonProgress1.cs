/*
 * Shows progress by cropping a sprite to the share _curProgress/MaxProgress of its texture. In UI
 * mode an Image is cropped in width; otherwise a SpriteRenderer is cropped in height from the
 * bottom. UI mode fills toward the distance saved under PillTotalDis divided by 500, capped at 1,
 * and the PillTrajectory message can set it directly. World mode grows toward the SetProgress
 * value, moves _pos up with it, and destroys its grandparent object when done. The static Instance
 * points at the last one to wake.
 */
using UnityEngine;
using UnityEngine.UI;

public class CommonProgress1 : MonoBehaviour
{
    //创建公有的脚本
    public static CommonProgress1 Instance;

    public bool IsUI;
    public float MaxProgress;

    [SerializeField]
    private Image _img;
    [SerializeField]
    private SpriteRenderer _sr;

    private float _targetProgress;
    private float _curProgress;
    private Sprite _uiSprite, _srSprite;//上一次创建的Sprite

    [SerializeField]
    private GameObject _pos;
    [SerializeField]
    private Transform _dir;
    public float Speed = 5;

    void Awake()
    {
        Instance = this;
        MessageCenter.AddMsgListener("PillTrajectory", PillTrajectoryLength);
    }

    private void PillTrajectoryLength(MessageEntity msgEntity)
    {
        // Value[0] is a distance; dividing by 500 maps 500 to progress 1.
        _curProgress = (float)msgEntity.Value[0] / 500f;
        SetUITexture();
    }

    void OnDestroy()
    {
        MessageCenter.RemoveMsgListener("PillTrajectory", PillTrajectoryLength);
    }

    void Start()
    {
        if (IsUI)
        {
            SetUITexture();
        }
        else
        {
            SetSpriteTexture();
        }

        // The target is read only in world mode, where the bar grows to 1 unless changed.
        SetProgress(1);
    }
    void Update()
    {
        if (IsUI)
        {
            // Grows by Speed per second. Once the saved distance or full width is reached,
            // PillUI.SetChest is called instead.
            if (_curProgress < PlayerPrefs.GetInt("PillTotalDis") / 500f &&
               _curProgress < 1)
            {
                _curProgress += Time.deltaTime * Speed;
                SetUITexture();
            }
            else
                GameObject.Find("Canvas").GetComponent<PillUI>().SetChest();
        }
        else
        {
            //实现下面的函数,使得你的在不断地去移动他的位置
            if (_curProgress < _targetProgress)
            {
                _pos.transform.localPosition += new Vector3(0, Time.deltaTime * Speed, 0);
                _curProgress += Time.deltaTime * Speed;
                SetSpriteTexture();
            }
            else
            {
                // Reaching the target removes the object two levels up, this bar included.
                Destroy(transform.parent.parent.gameObject);
            }
        }
    }

    private void SetUITexture()
    {
        Texture2D tex = _img.sprite.texture;
        // Example: a 200-pixel texture at progress 0.5 with MaxProgress 1 gives width 100. Width
        // is kept between 1 and the full texture width so the rect stays inside the texture.
        float width = tex.width * _curProgress / MaxProgress;
        float height = tex.height;
        width = width <= 0 ? 1 : width;
        width = width >= tex.width ? tex.width : width;
        // A new Sprite is made on each call; the one this made before is destroyed.
        Sprite sprite = Sprite.Create(tex, new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f));
        if (_uiSprite != null) Destroy(_uiSprite);
        _img.sprite = _uiSprite = sprite;
        _img.SetNativeSize();
    }

    private void SetSpriteTexture()
    {
        Texture2D tex = _sr.sprite.texture;
        //算出宽和高的比值
        float width = tex.width;
        float height = tex.height * _curProgress / MaxProgress;
        height = height <= 0 ? 1 : height;
        height = height >= tex.height ? tex.height : height;
        // The pivot sits at bottom centre, so the sprite grows upward as height rises.
        Sprite sprite = Sprite.Create(tex, new Rect(0, 0, width, height), new Vector2(0.5f, 0));
        // The previous generated sprite is destroyed so repeated updates do not pile up sprites.
        if (_srSprite != null) Destroy(_srSprite);
        _sr.sprite = _srSprite = sprite;
    }

    public void SetProgress(float progress)
    {
        _targetProgress = progress;
    }

    public void ResetProgress()
    {
        // Zeroing both values and redrawing shows the minimum 1-pixel strip.
        _curProgress = 0;
        _targetProgress = 0;
        if (IsUI)
        {
            SetUITexture();
        }
        else
        {
            SetSpriteTexture();
        }
    }
}
