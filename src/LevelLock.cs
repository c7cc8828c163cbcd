/*
 * Registers this object as the manager's level lock; when StatusCheck disables it, the sound plays
 * if its object is active.
 */
using UnityEngine;

public class LevelLock : MonoBehaviour
{
    public GameManager gm;
    public AudioSource sfx;

    void Awake(){
        if (gm == null){
            gm = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManager>();
        }

        gm.levelLock = this.gameObject;
    }

    void OnDisable(){
        if (sfx.gameObject.activeSelf){
            sfx.Play();
        }
    }
}
