/*
 * Loads the saved store state at startup. It shows a bottom banner ad, writes defaults to
 * PlayerPrefs on the first launch, and sets the music and its button sprite from the Sound
 * setting. It then copies the upgrade counts, skin, costs, levels and time bonuses into fields and
 * texts. Shere and Game read these fields, so they hold saved values only after Start has run.
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class StoreData : MonoBehaviour
{
    public int CountRun;
    public int CountSlowTimer;
    public int CountProtection;

    public Text Run;
    public Text SlowTimer;
    public Text Protection;

    public GameObject Music;
    AudioSource audioSource;

    public string _boughtBlue;
    public int skin = 1;
    /// <summary>
    /// Static, so Shere reads it without an instance; its values 0 to 3 map to slider caps there.
    /// </summary>
    public static int LvlUpgradeRed;
    public int CostUpgradeRed = 100;

    public static int LvlUpgradeBlue;
    public int CostUpgradeBlue = 500;
    int FirstStartGame;
    public static float RedTimePlus = 3f;
    public static float BlueTimePlus = 4.5f;
    private const string BannerAdUnitId = "YOUR_BANNER_AD_UNIT_ID";
    public ClickButtons clickButtons;
    public Image soundImg;
    void Start()
    {
        
        BannerView banner = new BannerView(BannerAdUnitId, AdSize.Banner, AdPosition.Bottom);
        AdRequest request = new AdRequest.Builder().Build();
        banner.LoadAd(request);

        // A missing FirstStart key reads 0, so this block runs until that key is set. It seeds
        // every key read below, including Study 1, which starts the tutorial hints.
        if (PlayerPrefs.GetInt("FirstStart") == 0)
        {
            FirstStartGame++;
            PlayerPrefs.SetInt("FirstStart", 1);

            PlayerPrefs.SetInt("CostUpgradeRed", 100);
            PlayerPrefs.SetInt("CostUpgradeBlue", 500);

            PlayerPrefs.SetInt("LvlRed", 0);
            PlayerPrefs.SetInt("LvlBlue", 0);
            PlayerPrefs.SetString("_boughtBlue", "false");
            PlayerPrefs.SetInt("skin", 1);
            PlayerPrefs.SetFloat("RedTimePlus", 3f);
            PlayerPrefs.SetFloat("BlueTimePlus", 4.5f);

            PlayerPrefs.SetInt("Run", 1);
            PlayerPrefs.SetInt("Slow", 1);
            PlayerPrefs.SetInt("Protection", 1);
            PlayerPrefs.SetInt("Study", 1);

            PlayerPrefs.SetString("Sound", "On");
        }

        audioSource = Music.GetComponent<AudioSource>();
        // Sound on shows the soundOff sprite, and sound off shows soundOn.
        if (PlayerPrefs.GetString("Sound") == "On")
        {
            audioSource.enabled = true;
            soundImg.sprite = clickButtons.soundOff;
        }
        else
        {
            audioSource.enabled = false;
            soundImg.sprite = clickButtons.soundOn;
        }

        // Every value is read back from PlayerPrefs, so the seeded defaults apply on first launch
        // and saved values afterwards.
        _boughtBlue = PlayerPrefs.GetString("_boughtBlue");
        CountRun = PlayerPrefs.GetInt("Run");
        Run.text = PlayerPrefs.GetInt("Run").ToString();

        CountSlowTimer = PlayerPrefs.GetInt("Slow");
        SlowTimer.text = PlayerPrefs.GetInt("Slow").ToString();

        CountProtection = PlayerPrefs.GetInt("Protection");
        Protection.text = PlayerPrefs.GetInt("Protection").ToString();

        skin = PlayerPrefs.GetInt("skin");

        CostUpgradeRed = PlayerPrefs.GetInt("CostUpgradeRed");
        CostUpgradeBlue = PlayerPrefs.GetInt("CostUpgradeBlue");

        LvlUpgradeRed = PlayerPrefs.GetInt("LvlRed");
        LvlUpgradeBlue = PlayerPrefs.GetInt("LvlBlue");

        // These statics replace their 3 and 4.5 initializers with the saved floats.
        RedTimePlus = PlayerPrefs.GetFloat("RedTimePlus");
        BlueTimePlus = PlayerPrefs.GetFloat("BlueTimePlus");
    }
}
