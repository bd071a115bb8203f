/*
 * Moves the enemy sideways at moveSpeed every frame and turns it around whenever any trigger
 * contact ends.
 */
using UnityEngine;

public class EnemyMovement : MonoBehaviour
{
    [SerializeField] private float moveSpeed = 1f;

    private Rigidbody2D rigidbody;


    void Start()
    {
        rigidbody = GetComponent<Rigidbody2D>();
    }


    void Update()
    {
        rigidbody.velocity = new Vector2(moveSpeed, 0f);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Only the player's capsule collider counts, so the player's feet box collider touching
        // the enemy does not take a second coin.
        if (other.tag == "Player" && other is CapsuleCollider2D)
        {
            GameState.instance.RemoveCoin();
        }
    }

    private void OnTriggerExit2D(Collider2D other) {
        moveSpeed = -moveSpeed;
        FlipEnemy();
    }

    private void FlipEnemy()
    {
        transform.localScale = new Vector2(-Mathf.Sign(rigidbody.velocity.x), 1f);
    }
}
