/*
 * Advances the level whenever any collider enters this trigger, using an inspector-set or
 * tag-found GameManager.
 */
using UnityEngine;

public class LevelExit : MonoBehaviour
{
    public GameManager gm;
    void Awake(){
        if (gm == null) {
            gm = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManager>();
        }
    }

    void OnTriggerEnter2D(Collider2D collision) {
        gm.NextLevel();
    }

}
