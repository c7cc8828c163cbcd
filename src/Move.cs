/*
 * Pushes the rigidbody with axis input each physics step; diagonal input of (1,1) gives about 1.41
 * times speed.
 */
using UnityEngine;

public class Move : MonoBehaviour
{
    public float speed;

    Rigidbody2D rb2d;

    void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();
    }

    void FixedUpdate()
    {
        float moveHorizontal = Input.GetAxis ("Horizontal");
        float moveVertical = Input.GetAxis ("Vertical");
        Vector2 movement = new Vector2 (moveHorizontal, moveVertical);

        rb2d.AddForce(movement * speed);

    }
}
