/*
 * Ends the run when something that follows a target touches this trigger, calling the
 * GameManager's NewGame to record the score and return to scene 0.
 */
using UnityEngine;

public class GetCaught : MonoBehaviour
{
   public GameObject gm;

   void Awake(){
       gm = GameObject.FindGameObjectWithTag("GameController");
       if (gm == null){
            Debug.LogError("Can't find GameController");
        }

        if (gm.GetComponent<GameManager>() == null){
            Debug.LogError("Can't find gameManager");
        }
   }
   void OnTriggerEnter2D(Collider2D col){
        if (col.GetComponent<FollowTarget>() != null){
            Debug.Log("Boo!");
            gm.GetComponent<GameManager>().NewGame();
        }
   }
}
