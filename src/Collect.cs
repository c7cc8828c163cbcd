/*
 * On trigger contact, tells any Collectable on the other collider to be collected.
 */
using UnityEngine;

public class Collect : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D col) {
        if (col.GetComponent<Collectable>() != null){
            col.GetComponent<Collectable>().getCollected();
        }
    }
}
