using UnityEngine;

public class Coin : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            GameState.instance.AddCoin();
            // Destroying the coin right away keeps it from being counted twice while the player is
            // still in its trigger.
            Destroy(gameObject);
        }
    }
}
