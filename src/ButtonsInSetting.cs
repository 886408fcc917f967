/*
 * Handles clicks on the buttons of the skins panel: closing it, upgrading the red or blue skin,
 * selecting a skin and buying the blue one. Each button object carries this component, and the
 * switch on the object's name picks the action, so renaming a button in the scene changes what it
 * does. Every change to coins, levels, costs, timers, the chosen skin and the blue purchase is
 * written to PlayerPrefs straight away and shown on the panel's texts. The shared Coins and
 * StoreData components hold the live values.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonsInSetting : MonoBehaviour
{
    public GameObject TouchScreen;
    public GameObject Buttons; // кнопки
    public GameObject MoneyImage;
    public GameObject BestRecord;
    public GameObject TextOnMainForm;
    /// <summary>
    /// Looked up in Awake from the object tagged MainCamera; holds the live coin balance that every
    /// purchase here reduces.
    /// </summary>
    private Coins Coins; // скрипт монет
    /// <summary>
    /// Looked up in Awake from the object tagged StoreData; holds the selected skin (1 red, 2
    /// blue), upgrade levels, costs, timer bonuses and the blue purchase flag.
    /// </summary>
    private StoreData StoreData; // хранилище скинов
    public Text MainMoneyText;
    public Text SkinMoneyText;

    // Кнопки в скинах
    public Button Red;
    public Button Blue;
    public Text RedButtonText;
    public Text RedTimerText;
    public Text BlueButtonText;
    public Text BlueTimerText;
    public Image RedCoins;
    public Image BlueCoins;

    /// <summary>
    /// Starting timer values of 3 and 4.5 seconds; the upgrade code in this class reads and changes
    /// the timers on StoreData.
    /// </summary>
    public static float RedTimePlus = 3f;
    public static float BlueTimePlus = 4.5f;

    /// <summary>
    /// Awake runs before any click can arrive, so both references are set by the time
    /// OnMouseUpAsButton reads them; the lookups fail if no object carries the tag.
    /// </summary>
    private void Awake()
    {
        Coins = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Coins>();
        StoreData = GameObject.FindGameObjectWithTag("StoreData").GetComponent<StoreData>();
    }

    /// <summary>
    /// Unity calls this when the mouse button is released over the same collider it was pressed on,
    /// so each button object needs a collider.
    /// </summary>
    private void OnMouseUpAsButton()
    {
        switch (gameObject.name)
        {
            // Закрыть экран скинов
            case "CloseSet":
                // GameObject.Find only returns active objects, so this works only while the skins
                // panel is shown; the main-screen objects hidden when it opened are then
                // reactivated.
                GameObject.Find("SkinsPanel").SetActive(false);
                TouchScreen.SetActive(true);
                Buttons.SetActive(true);
                MoneyImage.SetActive(true);
                BestRecord.SetActive(true);
                TextOnMainForm.SetActive(true);
                break;

            // Красный скин
            case "ButtonSkin1":
                // An upgrade needs red to be the selected skin, enough coins and a level below 3.
                // If red is selected but coins are short or the level is already 3, the click does
                // nothing, because the else branch only handles blue being selected.
                if (StoreData.skin == 1 && Coins.coins >= StoreData.CostUpgradeRed && StoreData.LvlUpgradeRed < 3)
                {
                    // Улучшение красного скина
                    Coins.coins -= StoreData.CostUpgradeRed;
                    PlayerPrefs.SetInt("Coins", Coins.coins);
                    StoreData.LvlUpgradeRed++;
                    PlayerPrefs.SetInt("LvlRed", StoreData.LvlUpgradeRed);
                    // Each upgrade raises the next price by 100 and the timer by 0.5 s, so three
                    // upgrades from level 0 give 3.5, 4 and 4.5 s, matching the labels
                    // ClickButtons shows for levels 1 to 3.
                    StoreData.CostUpgradeRed += 100;
                    PlayerPrefs.SetInt("CostUpgradeRed", StoreData.CostUpgradeRed);
                    StoreData.RedTimePlus += 0.5f;
                    PlayerPrefs.SetFloat("RedTimePlus", StoreData.RedTimePlus);
                    RedButtonText.text = "Upgrade: " + StoreData.CostUpgradeRed;
                    RedTimerText.text = "Timer sec: " + StoreData.RedTimePlus;
                    MainMoneyText.text = Coins.coins.ToString();
                    SkinMoneyText.text = Coins.coins.ToString();

                    // Level 3 is the cap, so the button is locked and its coin icon hidden to stop
                    // further upgrades.
                    if (StoreData.LvlUpgradeRed == 3)
                    {
                        RedButtonText.text = "Full upgrade";
                        Red.interactable = false;
                        RedCoins.enabled = false;
                        RedButtonText.alignment = TextAnchor.MiddleCenter;
                    }
                }
                else if (StoreData.skin == 2)
                {
                    // Выбор красного скина
                    StoreData.skin = 1;
                    // Selecting red relabels the blue button "Using" and leaves it interactable,
                    // so a later click on it switches back, while the red button shows either its
                    // locked full-upgrade state or its current price.
                    PlayerPrefs.SetInt("skin", 1);
                    if (StoreData.LvlUpgradeRed == 3)
                    {
                        RedButtonText.text = "Full upgrade";
                        Red.interactable = false;
                        RedCoins.enabled = false;
                        RedButtonText.alignment = TextAnchor.MiddleCenter;
                        BlueButtonText.text = "\t\t\tUsing";
                        BlueButtonText.alignment = TextAnchor.MiddleCenter;
                        Blue.interactable = true;
                        BlueCoins.enabled = false;
                    }
                    else
                    {
                        RedButtonText.text = "Upgrade: " + StoreData.CostUpgradeRed;
                        RedButtonText.alignment = TextAnchor.MiddleLeft;
                        Red.interactable = true;
                        RedCoins.enabled = true;
                        BlueButtonText.text = "\t\t\tUsing";
                        BlueButtonText.alignment = TextAnchor.MiddleCenter;
                        Blue.interactable = true;
                        BlueCoins.enabled = false;
                    }
                }
                break;

            // Синий скин
            case "ButtonSkin2":
                // Same pattern as red, but each blue upgrade adds 200 to the price and 0.1 s to
                // the timer, taking the 4.5 s shown at level 0 to 4.8 s at level 3.
                if (StoreData.skin == 2 && Coins.coins >= StoreData.CostUpgradeBlue && StoreData.LvlUpgradeBlue < 3)
                {
                    // Улучшение синего скина
                    Coins.coins -= StoreData.CostUpgradeBlue;
                    PlayerPrefs.SetInt("Coins", Coins.coins);
                    StoreData.LvlUpgradeBlue++;
                    PlayerPrefs.SetInt("LvlBlue", StoreData.LvlUpgradeBlue);
                    StoreData.CostUpgradeBlue += 200;
                    PlayerPrefs.SetInt("CostUpgradeBlue", StoreData.CostUpgradeBlue);
                    StoreData.BlueTimePlus += 0.1f;
                    PlayerPrefs.SetFloat("BlueTimePlus", StoreData.BlueTimePlus);
                    BlueButtonText.text = "Upgrade: " + StoreData.CostUpgradeBlue;
                    BlueTimerText.text = "Timer sec: \t\t" + StoreData.BlueTimePlus;
                    MainMoneyText.text = Coins.coins.ToString();
                    SkinMoneyText.text = Coins.coins.ToString();
                }

                // Выбор синего скина
                if (StoreData.skin == 1 && StoreData._boughtBlue == "true")
                {
                    StoreData.skin = 2;
                    PlayerPrefs.SetInt("skin", 2);
                    BlueButtonText.text = "Upgrade: " + StoreData.CostUpgradeBlue;
                    BlueTimerText.text = "Timer sec: \t\t" + StoreData.BlueTimePlus;
                    BlueButtonText.alignment = TextAnchor.UpperLeft;
                    BlueCoins.enabled = true;
                    RedButtonText.text = "Using";
                    RedButtonText.alignment = TextAnchor.MiddleCenter;
                    RedCoins.enabled = false;
                    Red.interactable = true;
                }

                // Покупка синего скина
                if (StoreData._boughtBlue == "false" && Coins.coins >= 500)
                {
                    Coins.coins -= 500;
                    PlayerPrefs.SetInt("Coins", Coins.coins);
                    PlayerPrefs.SetString("_boughtBlue", "true");
                    // Reading the flag back from PlayerPrefs keeps StoreData's copy equal to the
                    // stored string "true".
                    StoreData._boughtBlue = PlayerPrefs.GetString("_boughtBlue");
                    BlueButtonText.text = "\t\t\tUsing";
                    BlueButtonText.alignment = TextAnchor.MiddleCenter;
                    BlueCoins.enabled = false;
                    MainMoneyText.text = Coins.coins.ToString();
                    SkinMoneyText.text = Coins.coins.ToString();
                }
                else if (StoreData.LvlUpgradeBlue == 3)
                {
                    BlueButtonText.text = "\t\tFull upgrade";
                    Blue.interactable = false;
                    BlueCoins.enabled = false;
                    BlueButtonText.alignment = TextAnchor.MiddleCenter;
                }
                break;
        }
    }
}
