/*
 * Turns on the serialized object when the "喷完清洁剂" message arrives; the listener is added in Awake
 * and removed in OnDestroy.
 */
using UnityEngine;

public class CaBoLi : MonoBehaviour
{
    [SerializeField] private GameObject _xiangPiCa;

    private void Awake()
    {
        MessageCenter.AddMsgListener("喷完清洁剂", OnPenWanQJJ);
    }

    private void OnDestroy()
    {
        MessageCenter.RemoveMsgListener("喷完清洁剂", OnPenWanQJJ);
    }

    private void OnPenWanQJJ(MessageEntity msgEntity)
    {
        _xiangPiCa.SetActive(true);
    }
}
