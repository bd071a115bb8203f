using UnityEngine;

public class Coin : MonoBehaviour
{
    private bool collected;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player" && !collected)
        {
            collected = true;
            GameState.instance.AddCoin();
            // Destroy waits for the frame's end, so the flag stops a second collider counting it.
            Destroy(gameObject);
        }
    }
}
