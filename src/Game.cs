/*
 * Drives the main run. Each physics step scrolls the road, the sword and the first food object
 * along -z and refills the time slider. While the road is stopped, the step drains the slider
 * instead until it runs out and the road moves again. The same step slides three upgrade icons
 * between local x -600 and -300, and blinks them with the store counters while
 * SwipeAndTouch.NoUpgrade is set. A tap starts the run and the food spawning through SpawnFood,
 * and RestartGame reloads the scene, showing an interstitial ad on every fifth loss counted in a
 * static field that outlives reloads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using GoogleMobileAds.Api;

public class Game : MonoBehaviour
{
    /// <summary>
    /// True while the road scrolls and the slider refills; false stops scrolling and, once the
    /// StartGame flag is set, lets FixedUpdate drain the slider.
    /// </summary>
    public bool MovingRoad = true;
    public bool StartGame;
    public bool StartRotationShere;
    public GameObject CanvasButton;
    public GameObject MainSword;
    private Transform MainSwordPos;
    public GameObject MainRoad;
    private Transform MainRoadPos;
    public float TranslateSpeed;
    public GameObject MainFood;
    private GameObject ChildrenFood;
    public SpawnFood SpawnFood;
    public GameObject SliderTime;
    private Slider slider;
    /// <summary>
    /// Current time-slider value: it rises 0.013 per physics step while moving, is clamped to
    /// MaxValue on the step after it overshoots, and falls by MinusTime per step while stopped.
    /// </summary>
    public float SliderValue;
    public float MinusTime = 0.05f;
    /// <summary>
    /// Cap for SliderValue and the slider; Shere.CheckedProt and a red-shield hit overwrite both
    /// this and the slider's maxValue.
    /// </summary>
    public float MaxValue = 3f;
    public GameObject up;
    public GameObject down;
    public GameObject click;
    /// <summary>
    /// Shared by the icon slides and the blink: speed * 0.4 sets the blink rate.
    /// </summary>
    private float speed = 5f;
    public GameObject UpgradeRun;
    public GameObject UpgradeSlowTimer;
    public GameObject ActiveProtection;
    private Image RunImage;
    private Image SlowTimerImage;
    private Image ActiveProtectionImage;
    /// <summary>
    /// Each of these six flags moves its icon one step per physics tick toward local x -300 (right)
    /// or -600 (left), and clears itself once the icon gets there.
    /// </summary>
    public bool rightRun;
    public bool leftRun;
    public bool rightSlowTimer;
    public bool leftSlowTimer;
    public bool rightProt;
    public bool leftProt;
    private SwipeAndTouch SwipeAndTouch;
    private StoreData StoreData;
    /// <summary>
    /// Static, so any script can halt scrolling by setting it; FixedUpdate skips all movement and
    /// refill while it is true.
    /// </summary>
    public static bool Lose = false;
    private const string InterstitialAdUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
    private InterstitialAd ad;
    /// <summary>
    /// Static, so it keeps counting across the scene reloads done by RestartGame.
    /// </summary>
    private static int CountLose;
    /// <summary>
    /// When set while NoUpgrade is on, FixedUpdate schedules exactly one NoUpgradeRun call and then
    /// clears it.
    /// </summary>
    public bool CallFuncittion;
    public GameObject SwipeAndTouchObj, StoreDataObj, SpawnFoodObj;

    /// <summary>
    /// Caches the linked components; the slider maximum is set here before FixedUpdate starts
    /// writing SliderValue into it.
    /// </summary>
    void Start()
    {
        #region
        RunImage = UpgradeRun.GetComponent<Image>();
        SlowTimerImage = UpgradeSlowTimer.GetComponent<Image>();
        ActiveProtectionImage = ActiveProtection.GetComponent<Image>();
        slider = SliderTime.GetComponent<Slider>();
        slider.maxValue = MaxValue;
        SwipeAndTouch = SwipeAndTouchObj.GetComponent<SwipeAndTouch>();
        StoreData = StoreDataObj.GetComponent<StoreData>();
        SpawnFood = SpawnFoodObj.GetComponent<SpawnFood>();
        #endregion

        MainRoadPos = MainRoad.GetComponent<Transform>();
        MainSwordPos = MainSword.GetComponent<Transform>();

        // A missing Study key reads as 0, which passes this test but matches no branch in Study,
        // so no hint appears.
        if(PlayerPrefs.GetInt("Study") <= 3)
        {
            Study();
        }
    }
    void FixedUpdate()
    {
        // All movement is along -z at TranslateSpeed units per second, which Levels.ChangeLevel
        // sets.
        if (MovingRoad && Lose == false)
        {
            
            // This step moves only child 0 of MainFood; any later food children are not moved
            // here.
            if (MainFood.transform.childCount > 0)
            {
                ChildrenFood = MainFood.transform.GetChild(0).gameObject;
                ChildrenFood.transform.Translate(Vector3.back * TranslateSpeed * Time.deltaTime);
            }


            MainRoadPos.Translate(Vector3.back * TranslateSpeed * Time.deltaTime);
            if (MainSword.activeSelf)
            {
                MainSwordPos.Translate(Vector3.back * TranslateSpeed * Time.deltaTime);
            }

            #region
            // The refill is per physics step, not per second: at a 0.02 s fixed step, 0.013 per
            // step is 0.65 per second, so an empty slider with cap 3 refills in about 4.6 s.
            if (SliderValue < MaxValue)
            {
                SliderValue += 0.013f;
            }
            else if (SliderValue > MaxValue)
            {
                SliderValue = MaxValue;
            }
            slider.value = SliderValue;
            #endregion
        }
        else if (StartGame && !MovingRoad)
        {
            SliderValue -= MinusTime;
            if (SliderValue < 0)
            {
                MovingRoad = true;
            }
            slider.value = SliderValue;
        }

        #region  Upgrade
        if (rightRun)
        {
           if(UpgradeRun.transform.localPosition.x < -300)
            {
                UpgradeRun.GetComponent<RectTransform>().Translate(Vector3.right * speed * Time.deltaTime);
            }
           else
            {
                rightRun = false;
            }
        }
        #region Animation
        // While NoUpgrade is set, all six texts and icons blink together. With speed 5 the
        // PingPong input runs at 2 per second, so alpha goes from 0 to 1 in 0.5 s and back in
        // another 0.5 s.
        if (SwipeAndTouch.NoUpgrade)
        {
            StoreData.Run.color = new Color(StoreData.Run.color.r, StoreData.Run.color.g, StoreData.Run.color.b, Mathf.PingPong(speed * 0.4f * Time.time, 1));
            RunImage.color = new Color(RunImage.color.r, RunImage.color.g, RunImage.color.b, Mathf.PingPong(speed * 0.4f * Time.time, 1));
            StoreData.SlowTimer.color = new Color(StoreData.SlowTimer.color.r, StoreData.SlowTimer.color.g, StoreData.SlowTimer.color.b, Mathf.PingPong(speed * 0.4f * Time.time, 1));
            SlowTimerImage.color = new Color(SlowTimerImage.color.r, SlowTimerImage.color.g, SlowTimerImage.color.b, Mathf.PingPong(speed * 0.4f * Time.time, 1));
            StoreData.Protection.color = new Color(StoreData.Protection.color.r, StoreData.Protection.color.g, StoreData.Protection.color.b, Mathf.PingPong(speed * 0.4f * Time.time, 1));
            ActiveProtectionImage.color = new Color(ActiveProtectionImage.color.r, ActiveProtectionImage.color.g, ActiveProtectionImage.color.b, Mathf.PingPong(speed * 0.4f * Time.time, 1));
            // Clearing the flag right after scheduling keeps later ticks from stacking extra
            // NoUpgradeRun calls.
            if (CallFuncittion)
            {
                Invoke("NoUpgradeRun", 2);
            }
            CallFuncittion = false;
            
        }
        #endregion

        if (leftRun)
        {
            if (UpgradeRun.transform.localPosition.x > -600)
            {
                UpgradeRun.GetComponent<RectTransform>().Translate(Vector3.left * speed * Time.deltaTime);
            }
            else
            {
                leftRun = false;
            }
        }

        if (rightSlowTimer)
        {
            if (UpgradeSlowTimer.transform.localPosition.x < -300)
            {
                UpgradeSlowTimer.GetComponent<RectTransform>().Translate(Vector3.right * speed * Time.deltaTime);
            }
            else
            {
                rightSlowTimer = false;
            }
        }

        if (leftSlowTimer)
        {
            if (UpgradeSlowTimer.transform.localPosition.x > -600)
            {
                UpgradeSlowTimer.GetComponent<RectTransform>().Translate(Vector3.left * speed * Time.deltaTime);
            }
            else
            {
                leftSlowTimer = false;
            }
        }


        if (rightProt)
        {
            if (ActiveProtection.transform.localPosition.x < -300)
            {
                ActiveProtection.GetComponent<RectTransform>().Translate(Vector3.right * speed * Time.deltaTime);
            }
            else
            {
                rightProt = false;
                // The protection icon pauses 2 s at -300, and then LeftIconProt sends it back
                // left.
                Invoke("LeftIconProt", 2);
            }
        }

        if (leftProt)
        {
            if (ActiveProtection.transform.localPosition.x > -600)
            {
                ActiveProtection.GetComponent<RectTransform>().Translate(Vector3.left * speed * Time.deltaTime);
            }
            else
            {
                leftProt = false;
            }
        }
        #endregion


    }
    /// <summary>
    /// Tapping this object resumes the road and rotation, hides the start canvas and shows the
    /// slider. Only the first tap lifts this object to y 3 and starts the self-repeating food
    /// chain; the StartGame flag then blocks a second chain.
    /// </summary>
    public void OnMouseUp()
    {
        StartRotationShere = true;
        MovingRoad = true;
        CanvasButton.SetActive(false);
        SliderTime.SetActive(true);
        if (StartGame == false)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, 3, transform.localPosition.z);
            SpawnFood.CreateFood();
        }
        StartGame = true;

    }

    /// <summary>
    /// Resets the shared score and counts the loss. On every fifth call it resets the count and
    /// requests an interstitial, then reloads the Winter scene without waiting for the ad.
    /// </summary>
    public void RestartGame()
    {
        MovingLet.score = 0;
        ++CountLose;
        if (CountLose == 5)
        {
            CountLose = 0;
            ad = new InterstitialAd(InterstitialAdUnitId);
            AdRequest request = new AdRequest.Builder().Build();
            ad.LoadAd(request);
            ad.OnAdLoaded += OnAdLoaded;
        }

        SceneManager.LoadScene("Winter");
    }

    /// <summary>
    /// Handler attached in RestartGame; it shows the interstitial in ad as soon as that ad has
    /// loaded.
    /// </summary>
    public void OnAdLoaded(object sender, EventArgs args)
    {
        ad.Show();
    }

    void LeftIconProt()
    {
        leftProt = true;
    }
    /// <summary>
    /// Ends the blink: it clears NoUpgrade, restores full alpha on all six texts and icons, and
    /// starts all three icons sliding back toward -600.
    /// </summary>
    void NoUpgradeRun()
    {
        
        SwipeAndTouch.NoUpgrade = false;
        StoreData.Run.color = new Color(StoreData.Run.color.r, StoreData.Run.color.g, StoreData.Run.color.b, 1);
        RunImage.color = new Color(RunImage.color.r, RunImage.color.g, RunImage.color.b, 1);
        StoreData.SlowTimer.color = new Color(StoreData.SlowTimer.color.r, StoreData.SlowTimer.color.g, StoreData.SlowTimer.color.b, 1);
        SlowTimerImage.color = new Color(SlowTimerImage.color.r, SlowTimerImage.color.g, SlowTimerImage.color.b, 1);
        StoreData.Protection.color = new Color(StoreData.Protection.color.r, StoreData.Protection.color.g, StoreData.Protection.color.b, 1);
        ActiveProtectionImage.color = new Color(ActiveProtectionImage.color.r, ActiveProtectionImage.color.g, ActiveProtectionImage.color.b, 1);
        leftRun = true;
        leftProt = true;
        leftSlowTimer = true;
    }

    /// <summary>
    /// Turns on one hint object for stored stage 1, 2 or 3, and nothing for any other value; this
    /// method only switches hints on.
    /// </summary>
    public void Study()
    {
        if (PlayerPrefs.GetInt("Study") == 1)
        {
            click.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Study") == 2)
        {
            up.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Study") == 3)
        {
            down.SetActive(true);
        }
    }
}
