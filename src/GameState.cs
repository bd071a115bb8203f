/*
 * Holds the coin and death counts and updates the matching TextMeshPro label after each change.
 * Other scripts reach it through the static instance.
 */
using UnityEngine;
using TMPro;

public class GameState : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI coinsText;
    [SerializeField] private TextMeshProUGUI deathsText;

    [SerializeField] private uint _coins;
    private uint _deaths;

    public static GameState instance;

    void Start()
    {
        coinsText.text = _coins.ToString();
        deathsText.text = _deaths.ToString();
        instance = this;
    }

    public void AddCoin()
    {
        _coins++;
        coinsText.text = _coins.ToString();
    }

    public void AddDeath()
    {
        _deaths++;
        deathsText.text = _deaths.ToString();
    }

    public void RemoveCoin()
    {
        // The counts are unsigned, so decrementing at 0 would wrap to uint.MaxValue. This guard
        // keeps the count at 0 instead.
        if (_coins != 0)
        {
            _coins--;
            coinsText.text = _coins.ToString();
        }
    }
}
