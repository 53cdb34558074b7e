/*
 * Drives the penguin: it plays any DragonBones animation named in PFOnPlayPenguinDb (for example
 * "Happy" from PFMgr.Victory) after resetting its rotation. It fails when it falls below y -20,
 * with a death sound and the mask fade, or when it collides with an object of that clone name.
 * Fail plays "Halo", waits that animation's total time, then plays "Die" once and calls
 * PFMgr.Fail. _isFail keeps all of this from running twice and freezes later animation requests.
 */
using UnityEngine;
using DragonBones;

public class PFPenguinCtrl : MonoBehaviour {
    [SerializeField]
    private GameObject _teXiao;
    private bool _isFail;
    private UnityArmatureComponent _penguinDB;//骨骼动画

    private void Start() {
        _penguinDB = GetComponentInChildren<UnityArmatureComponent>();
        MessageCenter.AddMsgListener("PFOnPlayPenguinDb", OnPlayPenguinDb);
    }

    private void OnDestroy() {
        MessageCenter.RemoveMsgListener("PFOnPlayPenguinDb", OnPlayPenguinDb);
    }

    private void OnPlayPenguinDb(MessageEntity msgEntity) {
        if (_isFail) { return; }
        transform.rotation = Quaternion.Euler(Vector3.zero);
        string name = (string)msgEntity.Value[0];
        _penguinDB.animation.Play(name, -1);
    }

    private void Fail(bool isDie = false) {
        if (_isFail) { return; }
        _isFail = true;
        if (isDie) {
            Singleton<AudioManager>.Instance.PlayEffect("企鹅死", false);
            PFMgr.Instance.SetMask();
        }
        _penguinDB.animation.Play("Halo", -1);
        // The total time of the state just started sets how long to wait before the death
        // animation.
        float time = _penguinDB.animation.lastAnimationState.totalTime;
        Singleton<WaitToDoSomething>.Instance.WaitForTimeToDo(time,()=> {
            _penguinDB.animation.Play("Die", 1);
            PFMgr.Instance.Fail();
        });
    }

    private void Update() {
        // Checked every frame; the _isFail guard in Fail makes repeated hits below -20 harmless.
        if(transform.position.y < -20) {
            Fail(true);
        }
    }

    private void OnCollisionEnter2D(Collision2D collision) {
        if(collision.gameObject.name == "阳光粒子(Clone)") {
            Fail();
            Singleton<AudioManager>.Instance.PlayEffect("企鹅死", false);
            GameObject fx = Instantiate(_teXiao);
            fx.transform.position = collision.transform.position;
            // The effect copy is destroyed two seconds after it is spawned, and the particle that
            // hit is destroyed at once.
            Destroy(fx, 2);

            Destroy(collision.gameObject);
        }
    }
}
