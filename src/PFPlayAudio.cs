/*
 * Plays the object's named sound on its first collision with something not tagged PFShape, then
 * ignores collisions for the clip length plus Time. SetNewTips sends AudioName to the UI, except
 * for one reserved name.
 */
using UnityEngine;

public class PFPlayAudio : MonoBehaviour {
    public string AudioName;
    public float Time;
    private bool _isAudio;
    

    void Start () { 
    }

    public void SetNewTips() {
        if(AudioName == "企鹅") { return; }
        PFMgr.Instance.CreateNextShapeUI(AudioName);
    }

    private void OnCollisionEnter2D(Collision2D collision) {
        if (_isAudio) { return; }//避免一次碰撞
        if(collision.gameObject.tag == "PFShape") { return; }
        _isAudio = true;
        AudioSource audio = Singleton<AudioManager>.Instance.PlayEffect(AudioName, false);
        Singleton<WaitToDoSomething>.Instance.WaitForTimeToDo(audio.clip.length + Time,()=> {
            _isAudio = false;
        });
    }
}
