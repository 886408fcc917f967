/*
 * Handles clicks in the shop panel, where coins buy items and each purchase increments a stored
 * counter. The object's name picks the item, with prices of 5, 15 and 25 coins. Each successful
 * purchase updates StoreData's count, the PlayerPrefs key "Run", "Slow" or "Protection", the
 * balance on the shared Coins component, and both the shop and main-screen labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonsInShop : MonoBehaviour
{
    public GameObject TouchScreen;
    public GameObject Buttons; // кнопки
    private Coins CountCoins;
    public Text Runtext;
    public Text SlowTimeText;
    public Text Protection;
    public Text Run;
    public Text Timer;
    public Text Protect;
    private StoreData StoreData;
    void Start()
    {
        // Found by object name, so objects named exactly "StoreData" and "Main Camera" must be
        // active when Start runs.
        StoreData = GameObject.Find("StoreData").GetComponent<StoreData>();
        CountCoins = GameObject.Find("Main Camera").GetComponent<Coins>();
        // Only the run count is reloaded from PlayerPrefs here, and it is 0 when the key is
        // missing; the slow-timer and protection counts keep whatever StoreData already holds.
        StoreData.CountRun = PlayerPrefs.GetInt("Run");
    }

    private void OnMouseUpAsButton()
    {
        switch (gameObject.name)
        {
            case "CloseShop":

                // GameObject.Find only sees active objects, so closing works while the shop panel
                // is open.
                GameObject.Find("ShopPanel").SetActive(false);
                TouchScreen.SetActive(true);
                Buttons.SetActive(true);
                break;

            case "SlowSpeed":

                // A purchase is refused without feedback when coins are short; the check before
                // subtracting keeps the balance from going below 0.
                if (CountCoins.coins >= 5)
                {
                    StoreData.CountRun++;
                    PlayerPrefs.SetInt("Run", StoreData.CountRun);
                    CountCoins.coins -= 5;
                    CountCoins.ShopCoinsText.text = CountCoins.coins.ToString();
                    CountCoins.CoinsText.text = CountCoins.coins.ToString();
                    // Both labels are refreshed from the value just written to PlayerPrefs, so
                    // they show what was saved.
                    Runtext.text = PlayerPrefs.GetInt("Run").ToString();
                    Run.text = PlayerPrefs.GetInt("Run").ToString();
                    PlayerPrefs.SetInt("Coins", CountCoins.coins);
                }
                break;

            case "SlowTimer":

                if (CountCoins.coins >= 15)
                {
                    StoreData.CountSlowTimer++;
                    PlayerPrefs.SetInt("Slow", StoreData.CountSlowTimer);
                    CountCoins.coins -= 15;
                    CountCoins.ShopCoinsText.text = CountCoins.coins.ToString();
                    CountCoins.CoinsText.text = CountCoins.coins.ToString();
                    SlowTimeText.text = PlayerPrefs.GetInt("Slow").ToString();
                    Timer.text = PlayerPrefs.GetInt("Slow").ToString();
                    PlayerPrefs.SetInt("Coins", CountCoins.coins);
                }
                break;
            case "ProtectPlayer":

                if (CountCoins.coins >= 25)
                {
                    StoreData.CountProtection++;
                    PlayerPrefs.SetInt("Protection", StoreData.CountProtection);
                    CountCoins.coins -= 25;
                    CountCoins.ShopCoinsText.text = CountCoins.coins.ToString();
                    CountCoins.CoinsText.text = CountCoins.coins.ToString();
                    Protection.text = PlayerPrefs.GetInt("Protection").ToString();
                    Protect.text = PlayerPrefs.GetInt("Protection").ToString();
                    PlayerPrefs.SetInt("Coins", CountCoins.coins);
                }
                break;

            case "SurpriseBox":

                if (CountCoins.coins >= 4)
                {
                    
                }
                break;
        }
    }
}
