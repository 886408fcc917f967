/*
 * Handles the main-screen buttons: opening the shop and skins panels, showing the sound panel and
 * switching music on or off. As in the panel scripts, the clicked object's name selects the
 * action. Opening a panel hides the touch screen and buttons and fills the panel's texts from
 * PlayerPrefs and StoreData. For skins, it sets up the red and blue buttons to match the selected
 * skin and upgrade levels, and ButtonsInSetting then keeps that state updated on clicks.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClickButtons : MonoBehaviour
{
    /// <summary>
    /// Assigned in the Inspector, unlike the Coins script, which is looked up in Start.
    /// </summary>
    public StoreData StoreData;// Файл  хранилища скина

    public GameObject ShopPanel; // экран магазина
    public GameObject SkinsPanel; // Экран скинов
    public GameObject Buttons; // кнопки
    public GameObject Sound; // Панель регулировки звука
    public GameObject MoneyImage;
    public GameObject BestRecord;
    public GameObject TextOnMainForm;

    public Sprite soundOn; // Спрайт иконки звука

    /// <summary>
    /// Static, so one value is shared by every instance; set to 1 if blue was bought and 0
    /// otherwise each time the skins panel opens.
    /// </summary>
    public static int bought = 0;
    public Sprite soundOff; // Спрайт иконки выключеного звука

   private GameObject Music; // музыка в игре
    public GameObject TouchScreen;
    private Coins scrCoins; // скрипт монет
    public Game game; // начало игры
    // Кнопки в магазине
    public Text Run;
    public Text Timer;
    public Text Protect;

    // Кнопки в скинах
    public Button Red;
    public Button Blue;

    public Text RedTimerText;
    public Text RedButtonText;

    public Text CoinsText;
    
    public Text BlueTimerText;
    public Text BlueButtonText;

    public Image RedCoins;
    public Image BlueCoins;

    // Start is called before the first frame update
    void Start()
    {
        // Both objects are found by name, so objects named exactly "Music" and "Main Camera" must
        // be active when Start runs.
        Music = GameObject.Find("Music");
        scrCoins = GameObject.Find("Main Camera").GetComponent<Coins>();
    }

    private void OnMouseUpAsButton()
    {
            switch (gameObject.name)
            {
                // магазин 
                case "Shop":

                    ShopPanel.SetActive(true);
                    TouchScreen.SetActive(false); 
                    Buttons.SetActive(false); 
                    // Item counts are read from PlayerPrefs rather than StoreData, so they show
                    // what ButtonsInShop last saved, or 0 if nothing was bought yet.
                    scrCoins.ShopCoinsText.text = scrCoins.coins.ToString(); 
                    Run.text = PlayerPrefs.GetInt("Run").ToString(); 
                    Protect.text = PlayerPrefs.GetInt("Protection").ToString(); 
                    Timer.text = PlayerPrefs.GetInt("Slow").ToString(); 
                    break;

                // Настрйоки 
                case "Setting":
                    // Each click toggles the sound panel. The touch screen's local y moves to 4.85
                    // while the panel is shown and back to 4.7 when it is hidden, keeping x and z.
                    Sound.SetActive(!Sound.activeSelf);
                    if (Sound.activeSelf)
                    {
                        TouchScreen.transform.localPosition = new Vector3(TouchScreen.transform.localPosition.x, 4.85f, TouchScreen.transform.localPosition.z);
                    }
                    else
                    {
                        TouchScreen.transform.localPosition = new Vector3(TouchScreen.transform.localPosition.x, 4.7f, TouchScreen.transform.localPosition.z);

                    }
                    break;

                // Звук включить или выключить
                case "Sound":
                    // Any stored value other than "off", including the empty default when the key
                    // was never set, counts as sound on, so the first click on a fresh install
                    // disables the music and stores "off".
                    if (PlayerPrefs.GetString("Sound") == "off")
                    {
                        PlayerPrefs.SetString("Sound", "On");
                        gameObject.GetComponent<Image>().sprite = soundOff;
                        Music.GetComponent<AudioSource>().enabled = true;
                    }
                    else
                    {
                        PlayerPrefs.SetString("Sound", "off");
                        gameObject.GetComponent<Image>().sprite = soundOn;
                        Music.GetComponent<AudioSource>().enabled = false;
                    }

                    break;

                // Скины
                case "Skins":
                    SkinsPanel.SetActive(true);
                    TouchScreen.SetActive(false);
                    Buttons.SetActive(false);
                    CoinsText.text = PlayerPrefs.GetInt("Coins").ToString();
                    // The purchase flag is stored as a string in PlayerPrefs, and only the exact
                    // text "true" counts as bought.
                    bought = PlayerPrefs.GetString("_boughtBlue") == "true" ? 1 : 0;
                    MoneyImage.SetActive(false);
                    BestRecord.SetActive(false);
                    TextOnMainForm.SetActive(false);

                    // Если выбран красный скин
                    if (StoreData.skin == 1)
                    {
                        // Выбран красный скин++++++++++++++++++
                        // Если уровень 0
                        if (StoreData.LvlUpgradeRed == 0)
                        {
                            // The red price comes from StoreData, but the timer labels are fixed
                            // texts per level that follow 3 s plus 0.5 s per level; a level
                            // outside 0 to 3 leaves the red texts unchanged.
                            RedButtonText.text = "Upgrade: " + StoreData.CostUpgradeRed;
                            RedTimerText.text = "Timer sec: 3";
                        }
                        // Если уровень 1
                        if (StoreData.LvlUpgradeRed == 1)
                        {
                            RedButtonText.text = "Upgrade: " + StoreData.CostUpgradeRed;
                            RedTimerText.text = "Timer sec: 3.5";

                        }
                        // Если уровень 2
                        if (StoreData.LvlUpgradeRed == 2)
                        {
                            RedButtonText.text = "Upgrade: " + StoreData.CostUpgradeRed;
                            RedTimerText.text = "Timer sec: 4";
                        }
                        // Если уровень 3
                        if (StoreData.LvlUpgradeRed == 3)
                        {
                            // At level 3 the red button is locked and its coin icon hidden, the
                            // same state ButtonsInSetting sets after the final upgrade.
                            Red.interactable = false;
                            RedCoins.enabled = false;
                            RedButtonText.text = "Full Upgrade";
                            RedTimerText.text = "Timer sec:\t4.5";
                            RedButtonText.alignment = TextAnchor.UpperCenter;
                            RedButtonText.alignment = TextAnchor.MiddleCenter;
                        }
                        // Выбран красный скин------------------

                        // Синий скин тоже куплен
                        if (PlayerPrefs.GetString("_boughtBlue") == "true")
                         {
                            // With red selected and blue owned, the blue button reads "Using" with
                            // no coin icon; its interactable state is not touched here.
                            BlueButtonText.text = "\t\t\tUsing";
                            BlueCoins.enabled = false;
                            BlueButtonText.alignment = TextAnchor.UpperCenter;
                            BlueButtonText.alignment = TextAnchor.MiddleCenter;
                         }
                        
                    }

                    // Если выбран синий скин
                    if (StoreData.skin == 2)
                    {
                        // Выбран синий скин++++++++++++++++++

                        Red.interactable = true;
                        // With blue selected, the red button becomes a "Using" button without a
                        // price and stays clickable, so ButtonsInSetting can switch back to red.
                        RedCoins.enabled = false;
                        RedButtonText.text = "Using";
                        RedButtonText.alignment = TextAnchor.MiddleCenter;

                        // Если уровень 0
                        if (StoreData.LvlUpgradeBlue == 0)
                        {
                            // Blue timer labels follow 4.5 s plus 0.1 s per level, so level 2
                            // shows 4.7; a level outside 0 to 3 leaves the blue texts unchanged.
                            BlueButtonText.text = "Upgrade: " + StoreData.CostUpgradeBlue;
                            BlueTimerText.text = "Timer sec: 4.5";
                        }
                        // Если уровень 1
                        if (StoreData.LvlUpgradeBlue == 1)
                        {
                            BlueButtonText.text = "Upgrade: " + StoreData.CostUpgradeBlue;
                            BlueTimerText.text = "Timer sec: 4.6";
                        }
                        // Если уровень 2
                        if (StoreData.LvlUpgradeBlue == 2)
                        {
                            BlueButtonText.text = "Upgrade: " + StoreData.CostUpgradeBlue;
                            BlueTimerText.text = "Timer sec: 4.7";
                        }
                        // Если уровень 3
                        if (StoreData.LvlUpgradeBlue == 3)
                        {
                            // Level 3 locks the blue button and hides its coin icon, matching the
                            // state ButtonsInSetting sets after the last blue upgrade.
                            Blue.interactable = false;
                            BlueCoins.enabled = false;
                            BlueButtonText.text = "Full Upgrade";
                            BlueTimerText.text = "Timer sec:\t4.8";
                            BlueButtonText.alignment = TextAnchor.UpperCenter;
                            BlueButtonText.alignment = TextAnchor.MiddleCenter;
                    }

                    }

                    break;
            }
}

}
