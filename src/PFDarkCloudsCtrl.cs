/*
 * A dark cloud that reacts to the "OnCreateAcidRain" message. The first time, it tells the penguin
 * to play "Scared". Three seconds later it jumps to x = -15, starts dropping acid rain and drifts
 * right. Once it passes x = 15 it stops the sound, the particles and the spawning, and calls
 * PFMgr.Victory. The listener is removed in OnDestroy.
 */
using UnityEngine;

/// <summary>
/// 乌云
/// </summary>
public class PFDarkCloudsCtrl : MonoBehaviour
{
    [SerializeField]
    GameObject _acidRain;
    bool _isMove;
    ParticleSystem _teXiao;
    /// <summary>
    /// Spawn offsets relative to the cloud: one drop lower-left, one centered and one upper-right.
    /// </summary>
    Vector3[] pos = new Vector3[] { new Vector3(-1, -0.4f, 0), new Vector3(0, 0, 0), new Vector3(1, 0.4f, 0) };

    private void Start()
    {
        MessageCenter.AddMsgListener("OnCreateAcidRain", OnCreateAcidRain);
        _teXiao = transform.GetComponentInChildren<ParticleSystem>();
    }

    private void OnDestroy()
    {
        MessageCenter.RemoveMsgListener("OnCreateAcidRain", OnCreateAcidRain);
    }

    bool _isCreateAcidRain;
    void OnCreateAcidRain(MessageEntity msgEntity)
    {
        // Guards against repeated messages, so the sequence runs once per cloud.
        if (_isCreateAcidRain)
            return;
        _isCreateAcidRain = true;
        MessageCenter.DispatchMessage("PFOnPlayPenguinDb", new MessageEntity(null, "Scared"));
        Singleton<WaitToDoSomething>.Instance.WaitForTimeToDo(3, () =>
        {
            Singleton<AudioManager>.Instance.PlayEffect("太阳",true);
            transform.position = new Vector3(-15, 5, 0);
            // The first batch drops after 1 second, and after that every 0.2 seconds. At 3 units
            // per second, the trip from -15 to 15 takes about 10 seconds.
            InvokeRepeating("CreateAcidRain", 1, 0.2f);
            _isMove = true;
            _teXiao.Play();
        });

    }

    void CreateAcidRain()
    {
        for (int i = 0; i < pos.Length; i++)
        {
            GameObject item = Instantiate(_acidRain);
            item.transform.localPosition = transform.position + pos[i];
            // Each drop is removed after 4 seconds whether or not it hit anything.
            Destroy(item, 4);
        }
    }


    private void Update()
    {
        if (_isMove == false)
            return;
        transform.position += new Vector3(3, 0, 0) * Time.deltaTime;
        if (transform.position.x > 15)
        {
            Singleton<AudioManager>.Instance.StopEffect("太阳");
            _isMove = false;
            _teXiao.Stop();
            // Stops the repeating CreateAcidRain call started by InvokeRepeating.
            CancelInvoke();
            //结算
            PFMgr.Instance.Victory();

        }
    }
}
