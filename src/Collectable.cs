/*
 * A pickup that counts itself with the tagged GameManager on wake; when collected, it adjusts the
 * score and McGuffin count, then hides itself.
 */
using UnityEngine;

public class Collectable : MonoBehaviour
{
    public GameObject gm;
    public bool mcGuffin;

    void Awake(){
        gm = GameObject.FindGameObjectWithTag("GameController");
        if (gm == null){
            Debug.LogError("Can't find GameController");
        }
        if (gm.GetComponent<GameManager>() == null){
            Debug.LogError("Can't find gameManager");
        }

        // Each McGuffin adds one on wake, so the manager's count is how many remain.
        if (mcGuffin){
            gm.GetComponent<GameManager>().mcGuffins++;
        }
    }

    public void getCollected(){
        if (mcGuffin){
            gm.GetComponent<GameManager>().mcGuffins--;
        }

        gm.GetComponent<GameManager>().score++;
        gm.GetComponent<GameManager>().StatusCheck();
        gameObject.SetActive(false);
    }
}
