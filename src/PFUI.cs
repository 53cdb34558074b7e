using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Penguin game's shape bar: one icon per shape of the level, in drop order, laid out left to
/// right under _content from an inactive _template (an Image) and given the sprite of _shapeSprites
/// named like the shape. The shape in play is enlarged; dropped shapes are dimmed.
/// </summary>
public class PFUI : MonoBehaviour
{
    /// <summary>
    /// Whether help is on for this level; PFMgr clears it on a win or a fail.
    /// </summary>
    public static bool IsHelp;

    [SerializeField] private Transform _content;
    [SerializeField] private GameObject _template;
    [SerializeField] private Sprite[] _shapeSprites = new Sprite[0];
    [SerializeField] private float _spacing = 120f;

    private readonly List<Image> _icons = new List<Image>();
    /// <summary>
    /// Icon of the shape in play (or next to come).
    /// </summary>
    private int _index;

    /// <summary>
    /// Builds the icons of the level's shapes, in order.
    /// </summary>
    public void SetTipsType(string[] types)
    {
        foreach (Image old in _icons)
        {
            Destroy(old.gameObject);
        }
        _icons.Clear();
        _index = 0;
        for (int i = 0; i < types.Length; i++)
        {
            GameObject go = Instantiate(_template);
            go.name = types[i];
            go.transform.SetParent(_content);
            go.transform.localPosition = new Vector3(i * _spacing, 0, 0);
            go.SetActive(true);
            Image img = go.GetComponent<Image>();
            Sprite sprite = FindSprite(types[i]);
            if (sprite != null)
            {
                img.sprite = sprite;
            }
            _icons.Add(img);
        }
    }

    /// <summary>
    /// Marks the icon of the shape now in play: the next not yet dropped one of that name, else
    /// simply the next one.
    /// </summary>
    public void NextShapeUI(string shapeName)
    {
        for (int i = _index; i < _icons.Count; i++)
        {
            if (_icons[i].name == shapeName)
            {
                _index = i;
                break;
            }
        }
        if (_index < _icons.Count)
        {
            _icons[_index].transform.localScale = Vector3.one * 1.3f;
        }
    }

    /// <summary>
    /// The shape in play was dropped: dims its icon and moves on to the next.
    /// </summary>
    public void NextTips()
    {
        if (_index >= _icons.Count)
        {
            return;
        }
        _icons[_index].transform.localScale = Vector3.one;
        _icons[_index].color = new Color(1, 1, 1, 0.4f);
        _index++;
    }

    private Sprite FindSprite(string shapeName)
    {
        foreach (Sprite sprite in _shapeSprites)
        {
            if (sprite != null && sprite.name == shapeName)
            {
                return sprite;
            }
        }
        return null;
    }
}
