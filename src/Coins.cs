using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps the coin balance in memory and mirrors it to PlayerPrefs under "Coins".
/// </summary>
public class Coins : MonoBehaviour
{
    public int coins; // Монеты

    public Text CoinsText; // Монеты
    public Text ShopCoinsText; // Монеты

    private float ScoreMultiplier = 1.5f; // Число которое умножается
    // Start is called before the first frame update
    void Start()
    {
        // Получение данных из памяти
        coins = PlayerPrefs.GetInt("Coins");
        CoinsText.text = PlayerPrefs.GetInt("Coins").ToString();
    }

    // Открытие монет
    public void CalCoins()
    {
        // Reward is score times 1.5, truncated, plus 3; a score of 7 gives 10 + 3 = 13 coins, and
        // a score of 0 still gives 3.
        coins += (int)(MovingLet.score * ScoreMultiplier) + 3;
        PlayerPrefs.SetInt("Coins", coins);
        CoinsText.text = PlayerPrefs.GetInt("Coins").ToString();
        ShopCoinsText.text = PlayerPrefs.GetInt("Coins").ToString();
    }
}
