/*
 * Plays the game through the static Session helpers: each test begins with Start or StartWith,
 * drives the scene with text commands such as tap, swipe, double, pass, eat, hit, click and wait,
 * then checks saved PlayerPrefs, UI texts, transforms and the captured console Output. The tests
 * assert on static state such as Levels.Level, GameScript and Ball, so each one sets up its own
 * start before any command.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Session;

/// <summary>
/// One test for each job of the game, played from the start as a player would.
/// </summary>
public class JobTests
{
    [Fact]
    public void LaunchWritesTheDefaultsThenShowsWhatWasSaved()
    {
        Start();
        // The method group PlayerPrefs.GetInt reads each key in order, so all four power-up
        // counters must read 1.
        Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { "Run", "Slow", "Protection", "Study" }.Select(PlayerPrefs.GetInt));
        Assert.Equal("On", PlayerPrefs.GetString("Sound"));
        Assert.Contains("banner YOUR_BANNER_AD_UNIT_ID shows at the bottom", Output.ToString());
        float alpha = GameObject.Find("TapToPlay").GetComponent<Text>().color.a;
        Do("wait 0.3");
        // A change in alpha after 0.3 seconds shows that the TapToPlay text is being faded.
        Assert.NotEqual(alpha, GameObject.Find("TapToPlay").GetComponent<Text>().color.a);

        PlayerPrefs.SetInt("Coins", 42);
        PlayerPrefs.SetInt("Record", 7);
        PlayerPrefs.SetInt("Run", 3);
        PlayerPrefs.SetString("Sound", "off");
        // The values written just before this are expected back on screen, so Start(false) must
        // leave the saved prefs in place.
        Start(false);
        Assert.Equal(new[] { "42", "7", "3" }, new[] { "Coins", "Record", "Run" }.Select(Text));
        Assert.False(GameObject.Find("Music").GetComponent<AudioSource>().enabled);
        Do("click Setting");
        Assert.Equal("soundOn", GameObject.Find("Sound").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void TapToPlayStartsTheRun()
    {
        Start();
        Do("tap");
        Assert.True(GameScript.enabled && GameScript.MovingRoad);
        Assert.False(Shown("CanvasButton"));
        Assert.True(Shown("SliderTime") && Shown("click"));
        // After the tap the TouchScreen sits at local y 3; the sound panel moves it to 4.85 and
        // closing it to 4.7.
        Assert.Equal(3, GameObject.Find("TouchScreen").transform.localPosition.y);
        Assert.Equal(1, GameScript.MainFood.transform.childCount);
        // After 8 seconds of the run, the food parent holds a second child.
        Do("wait 8");
        Assert.Equal(2, GameScript.MainFood.transform.childCount);
    }

    [Fact]
    public void TheRunScrollsRollsSpinsAndRecyclesTheRoad()
    {
        Start();
        Do("tap");
        float road = GameScript.MainRoad.transform.position.z;
        Quaternion blade = GameObject.Find("Vint").transform.parent.rotation;
        Do("wait 1");
        // The road moves about 7 units toward negative z in one second, within 0.2.
        Assert.Equal(-7, GameScript.MainRoad.transform.position.z - road, 0.2);
        Assert.NotEqual(blade, GameObject.Find("Vint").transform.parent.rotation);
        // The ball's z scale grows during the run: between 1.1 and 1.5 after one second, and held
        // at 1.5 (within 0.01) after three.
        Assert.InRange(Ball.transform.localScale.z, 1.1f, 1.5f);
        Assert.InRange(GameObject.Find("SliderTime").GetComponent<Slider>().value, 0.5f, 0.7f);
        // Animator state 2 is expected while rolling; holding the screen switches it to 1.
        Assert.Equal(2, Object.FindObjectsOfType<Animator>()[0].GetInteger("Animat"));
        Do("wait 2");
        Assert.Equal(1.5, Ball.transform.localScale.z, 0.01);
        // Road and RodeWin pieces found further ahead on z after 3 seconds show that passed pieces
        // are moved forward.
        Assert.Contains(Object.FindObjectsOfType<Collider>(), c => c.tag == "Road" && c.transform.position.z > 35);
        Assert.Contains(Object.FindObjectsOfType<Collider>(), c => c.tag == "RodeWin" && c.transform.position.z > 55);
    }

    [Fact]
    public void HoldingStopsTheRoadWhileTheSliderDrains()
    {
        Start();
        Do("tap", "wait 3");
        SwipeAndTouch touch = GameObject.Find("SwipeAndTouch").GetComponent<SwipeAndTouch>();
        Slider slider = GameObject.Find("SliderTime").GetComponent<Slider>();
        float full = slider.value;
        // The pointer handlers are called directly with a fresh PointerEventData rather than
        // through a Do command.
        touch.OnPointerDown(new PointerEventData());
        Do("wait 0.5");
        float road = GameScript.MainRoad.transform.position.z;
        Assert.False(GameScript.MovingRoad);
        Assert.Equal(1, Object.FindObjectsOfType<Animator>()[0].GetInteger("Animat"));
        // Half a second of holding lowers the slider by between 0.8 and 1.1.
        Assert.InRange(slider.value, full - 1.1f, full - 0.8f);
        Do("wait 0.2");
        // The road must not move at all while the hold lasts.
        Assert.Equal(road, GameScript.MainRoad.transform.position.z);
        touch.OnPointerUp(new PointerEventData());
        Do("wait 0.1");
        Assert.True(GameScript.MovingRoad);
        Assert.True(GameScript.MainRoad.transform.position.z < road);
    }

    [Fact]
    public void SwipeUpSpendsASpeedUpForOneSecond()
    {
        Start();
        Do("tap", "swipe up");
        Assert.Equal("0", Text("Run"));
        Assert.Equal(0, PlayerPrefs.GetInt("Run"));
        // A swipe up sets road speed 12 and ball spin 350; 1.1 seconds later both match the values
        // in Levels again.
        Assert.Equal(12, GameScript.TranslateSpeed);
        Assert.Equal(350, Ball.speed);
        Do("wait 0.6");
        // The UpgradeRun marker counts as on screen while its x is above -600 and as hidden at
        // -600 or below.
        Assert.True(GameScript.UpgradeRun.transform.localPosition.x > -600);
        Do("wait 0.5");
        Levels levels = Camera.main.GetComponent<Levels>();
        Assert.Equal(levels.SpeedMovingRoad, GameScript.TranslateSpeed);
        Assert.Equal(levels.SpeedRotationShere, Ball.speed);
        Do("wait 1");
        Assert.True(GameScript.UpgradeRun.transform.localPosition.x <= -600);
    }

    [Fact]
    public void SwipeDownSpendsASlowDownForOneSecond()
    {
        Start();
        Do("tap", "swipe down");
        Assert.Equal(0, PlayerPrefs.GetInt("Slow"));
        Assert.Equal("0", Text("Slow"));
        // A swipe down gives road speed 2, within 0.01, and ball spin 180 for one second.
        Assert.Equal(2, GameScript.TranslateSpeed, 0.01);
        Assert.Equal(180, Ball.speed);
        Do("wait 1");
        Assert.Equal(Camera.main.GetComponent<Levels>().SpeedMovingRoad, GameScript.TranslateSpeed);
    }

    [Fact]
    public void DoubleTapSpendsAShieldSizedBySkinAndLevel()
    {
        // StartWith sets the named pref before starting; with LvlRed at 2 the shield slider holds
        // 4 seconds, and with skin 2 the tests expect 4.5.
        StartWith("LvlRed", 2);
        Do("tap", "wait 0.5", "double", "wait 0.5");
        Assert.True(Ball.Light.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("Protection"));
        Assert.Equal("0", Text("Protection"));
        Assert.Equal(4, GameObject.Find("SliderTime").GetComponent<Slider>().maxValue);
        Assert.True(GameScript.ActiveProtection.transform.localPosition.x > -600);
        Do("wait 4");
        Assert.True(GameScript.ActiveProtection.transform.localPosition.x <= -600);

        StartWith("skin", 2);
        Do("tap", "wait 0.5", "double", "wait 0.5");
        Assert.Equal(4.5f, GameScript.MaxValue);
    }

    [Fact]
    public void PassingBladesScoresSpawnsAndLevelsUp()
    {
        Start();
        Do("tap", "pass");
        Assert.Equal("1", Text("Score"));
        Assert.Equal(1, PlayerPrefs.GetInt("Record"));
        // The first pass leaves a Pilot collider within 0.5 of z 42.
        Assert.Contains(Object.FindObjectsOfType<Collider>(), c => c.tag == "Pilot" && System.Math.Abs(c.transform.position.z - 42) < 0.5);
        int blades = Object.FindObjectsOfType<RotationSword>().Length;
        Do("pass");
        // The second pass removes one blade and raises the level to 2.
        Assert.Equal(blades - 1, Object.FindObjectsOfType<RotationSword>().Length);
        Assert.Equal(2, Levels.Level);
        // At level 2 the road speed is 7.2 and the ball spin 203; all five blade speeds lie in 52
        // to 57.
        Assert.Equal(7.2, GameScript.TranslateSpeed, 0.01);
        Assert.Equal(203, Ball.speed);
        Assert.All(Camera.main.GetComponent<Levels>().ListSpeedVint, speed => Assert.InRange(speed, 52, 57));
        Assert.Equal(5, Camera.main.GetComponent<Levels>().ListSpeedVint.Count);
    }

    [Fact]
    public void FoodShrinksTheBallScrollsBlinksAndGoes()
    {
        Start();
        Do("tap", "eat", "wait 1.3");
        // 1.3 seconds after eating, the ball's z scale is 0.3, within 0.011, and it grows back
        // past 0.35 half a second later.
        Assert.Equal(0.3, Ball.transform.localScale.z, 0.011);
        Do("wait 0.5");
        Assert.True(Ball.transform.localScale.z > 0.35f);
        Do("wait 6.5");
        FoodLife food = Object.FindObjectsOfType<FoodLife>().Single();
        Assert.Equal(GameScript.MainFood.transform, food.transform.parent);
        // About 8.3 seconds on, the one remaining food is parented under MainFood and has scrolled
        // below z 49.
        Assert.True(food.transform.position.z < 49);
        Do("wait 10");
        // An alpha other than 1 about 10 seconds later shows the food blinking before it goes 1.6
        // seconds after that.
        Assert.NotEqual(1, food.GetComponent<MeshRenderer>().material.color.a);
        Do("wait 1.6");
        Assert.DoesNotContain(food, Object.FindObjectsOfType<FoodLife>());
    }

    [Fact]
    public void ABladeHitPaysCoinsAndStartsAgainWithAnAdEveryFifthTime()
    {
        Start();
        Do("tap", "pass", "pass", "pass", "hit", "wait 0.1");
        // Three passes and a hit pay 7 coins and reset Score to 0 and Level to 1.
        Assert.Equal(7, PlayerPrefs.GetInt("Coins"));
        Assert.Equal("7", Text("Coins"));
        Assert.Equal("0", Text("Score"));
        Assert.Equal(1, Levels.Level);
        Assert.False(GameScript.enabled);
        Assert.Contains("the phone vibrates", Output.ToString());
        // Runs 2 to 5 each end with a hit; checking before each run shows no interstitial has been
        // printed yet.
        for (int restart = 2; restart <= 5; restart++)
        {
            Assert.DoesNotContain("interstitial", Output.ToString());
            Do("tap", "hit", "wait 0.1");
        }
        // After the five hits exactly one output line reports the interstitial, so it comes with
        // the fifth.
        Assert.Single(Output.ToString().Split('\n'), line => line.Contains("interstitial YOUR_INTERSTITIAL_AD_UNIT_ID is shown"));
    }

    [Fact]
    public void TheShopSellsPowerUpsForCoins()
    {
        StartWith("Coins", 50);
        Do("click Shop");
        Assert.Equal(new[] { "50", "1", "1", "1" }, new[] { "ShopCoins", "ShopRun", "ShopSlow", "ShopProtection" }.Select(Text));
        Do("click SlowSpeed", "click SlowTimer", "click ProtectPlayer", "click SurpriseBox");
        // Four clicks spend 45 of the 50 coins and raise each counter from 1 to 2.
        Assert.Equal(5, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(new[] { 2, 2, 2 }, new[] { "Run", "Slow", "Protection" }.Select(PlayerPrefs.GetInt));
        Assert.Equal(new[] { "5", "2", "2", "2" }, new[] { "ShopCoins", "ShopRun", "ShopSlow", "ShopProtection" }.Select(Text));
        Do("click CloseShop");
        Assert.True(Shown("CanvasButton") && Shown("TouchScreen"));
        Assert.False(Shown("ShopPanel"));
    }

    [Fact]
    public void TheSkinsScreenUpgradesBuysAndChoosesSkins()
    {
        StartWith("Coins", 2000);
        Do("click Skins", "click ButtonSkin1");
        // The first click on ButtonSkin1 only opens its upgrade text, at cost 200 and timer 3.5
        // seconds.
        Assert.Equal(new[] { "Upgrade: 200", "Timer sec: 3.5" }, new[] { "RedButtonText", "RedTimer" }.Select(Text));
        Do("click ButtonSkin1", "click ButtonSkin1");
        Assert.Equal("Full upgrade", Text("RedButtonText"));
        Do("click ButtonSkin2", "click ButtonSkin2", "click ButtonSkin2");
        // Spent: 600 on red upgrades, then 500 and 500 on the blue skin; 2000 - 1600 leaves 400.
        Assert.Equal(2000 - 600 - 500 - 500, PlayerPrefs.GetInt("Coins"));
        // Red ends at level 3, blue at level 1 with the next upgrade costing 700, and the chosen
        // skin is 2.
        Assert.Equal(new[] { 3, 1, 2, 700 }, new[] { "LvlRed", "LvlBlue", "skin", "CostUpgradeBlue" }.Select(PlayerPrefs.GetInt));
        Assert.Equal(4.6f, PlayerPrefs.GetFloat("BlueTimePlus"));
        Do("click ButtonSkin1");
        // Clicking ButtonSkin1 again switches the choice back to skin 1 while blue stays bought.
        Assert.Equal(1, PlayerPrefs.GetInt("skin"));
        Assert.Equal("true", PlayerPrefs.GetString("_boughtBlue"));
        Do("click CloseSet");
        Assert.True(Shown("CanvasButton") && Shown("TapToPlay"));
        Assert.False(Shown("SkinsPanel"));
    }

    [Fact]
    public void SettingOpensTheSoundPanelAndSoundIsSaved()
    {
        Start();
        Do("click Setting");
        Assert.True(Shown("SoundPanel"));
        Assert.Equal(4.85f, GameObject.Find("TouchScreen").transform.localPosition.y);
        Do("click Sound");
        Assert.False(GameObject.Find("Music").GetComponent<AudioSource>().enabled);
        Assert.Equal("soundOn", GameObject.Find("Sound").GetComponent<Image>().sprite.name);
        Do("click Setting");
        Assert.False(Shown("SoundPanel"));
        Assert.Equal(4.7f, GameObject.Find("TouchScreen").transform.localPosition.y);
        // The sound choice made before survives this restart, so Music starts disabled.
        Start(false);
        Assert.False(GameObject.Find("Music").GetComponent<AudioSource>().enabled);
        Do("click Setting", "click Sound");
        Assert.True(GameObject.Find("Music").GetComponent<AudioSource>().enabled);
        Assert.Equal("On", PlayerPrefs.GetString("Sound"));
    }

    [Fact]
    public void TheTutorialStepIsSavedAndShownAtTheNextStart()
    {
        Start();
        Do("tap", "wait 0.5", "double", "wait 0.5");
        // Using the shield advances the saved tutorial step to 2, swapping the click hint for the
        // up hint.
        Assert.Equal(2, PlayerPrefs.GetInt("Study"));
        Assert.True(Shown("up"));
        Assert.False(Shown("click"));
        Start(false);
        Do("tap");
        // The restart keeps step 2, so the first tap already shows the up hint.
        Assert.True(Shown("up"));
    }
}
