/*
 * On its first 2D trigger contact, fades its Image to half alpha and its child Text to 0.2 alpha.
 * It then removes this component, so the fade happens only once.
 */
using DragonBones;
using UnityEngine;
using UnityEngine.UI;

public class PFLevelUICtrl : MonoBehaviour
{
    Image image;
    Text text;
    // Start is called before the first frame update
    void Start()
    {
        image = GetComponent<Image>();
        text = GetComponentInChildren<Text>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        Color mColor = image.color;
        mColor.a = 0.5f;
        image.color = mColor;
        mColor = text.color;
        mColor.a = 0.2f;
        text.color = mColor;
        Destroy(this);
    }
}
