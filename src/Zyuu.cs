/*
 * Destroys its own game object when OnAnimationFinish is invoked.
 */
using UnityEngine;

public class Zyuu : MonoBehaviour {

    void OnAnimationFinish()
    {
        //アニメーション終了後削除する
        Destroy(gameObject);
    }
}
