/*
 * Drives the game end to end through Session and checks saved PlayerPrefs values, UI texts and
 * live component state. Each test restarts the game with every static field reset, then plays
 * scripted clicks, taps, swipes, hits, passes and waits. StartWith seeds one saved value before a
 * start. Start(false) restarts but keeps what the previous run saved, so a test can check that a
 * value survives a restart. Session turns off parallel test runs, because all tests share one
 * scene, one set of statics and one prefs file.
 */
using UnityEngine;
using Xunit;
using static Session;

/// <summary>
/// The rules of the shop and the skins screen.
/// </summary>
public class ShopAndSkinsRules
{
    [Fact]
    public void TooFewCoinsChangeNothing()
    {
        // Four coins are seeded, and every shop and skin click below is expected to leave the
        // saved state untouched.
        StartWith("Coins", 4);
        Do("click Shop", "click SlowSpeed", "click CloseShop", "click Skins", "click ButtonSkin1", "click ButtonSkin2");
        Assert.Equal(4, PlayerPrefs.GetInt("Coins"));
        // These are the values a clean start is expected to hold, so any purchase or upgrade would
        // change at least one of them.
        Assert.Equal(new[] { 1, 0, 1 }, new[] { PlayerPrefs.GetInt("Run"), PlayerPrefs.GetInt("LvlRed"), PlayerPrefs.GetInt("skin") });
        Assert.Equal("false", PlayerPrefs.GetString("_boughtBlue"));
    }

    [Fact]
    public void UpgradesStopAtLevelThree()
    {
        StartWith("Coins", 5000);
        Do("click Skins", "click ButtonSkin1", "click ButtonSkin1", "click ButtonSkin1", "click ButtonSkin1");
        Assert.Equal(3, PlayerPrefs.GetInt("LvlRed"));
        Assert.Equal(4.5f, PlayerPrefs.GetFloat("RedTimePlus"));
        Do("click ButtonSkin2", "click ButtonSkin2", "click ButtonSkin2", "click ButtonSkin2", "click ButtonSkin2", "click ButtonSkin2");
        Assert.Equal(3, PlayerPrefs.GetInt("LvlBlue"));
        // Three deductions totalling 3200 leave 1800, so the extra clicks past level three cost
        // nothing.
        Assert.Equal(5000 - 600 - 500 - 2100, PlayerPrefs.GetInt("Coins"));
        // The comparison is exact, so the two leading tabs are part of the expected label.
        Assert.Equal("\t\tFull upgrade", Text("BlueButtonText"));
    }

    [Fact]
    public void TheBlueTimerIsReadBackAtTheNextStart()
    {
        StartWith("Coins", 2000);
        Do("click Skins", "click ButtonSkin2", "click ButtonSkin2", "click ButtonSkin2");
        // Static fields are reset here, so the timer text checked below can only come from the
        // saved BlueTimePlus value.
        Start(false);
        Do("click Skins", "click ButtonSkin2");
        Assert.Equal("Timer sec: \t\t4.7", Text("BlueTimer"));
        Assert.Equal(4.7f, PlayerPrefs.GetFloat("BlueTimePlus"));
    }
}

/// <summary>
/// The rules of the power-ups and the tutorial.
/// </summary>
public class PowerUpRules
{
    [Fact]
    public void WithNoneLeftTheLabelsBlinkForTwoSeconds()
    {
        StartWith("Run", 0);
        // The check at 0.3 seconds falls inside the two-second blink.
        Do("tap", "swipe up", "wait 0.3");
        Assert.Equal(7, GameScript.TranslateSpeed);
        Assert.True(GameObject.Find("SwipeAndTouch").GetComponent<SwipeAndTouch>().NoUpgrade);
        // An alpha other than 1 shows the label is mid-blink.
        Assert.NotEqual(1, GameObject.Find("Protection").GetComponent<UnityEngine.UI.Text>().color.a);
        Do("wait 2");
        Assert.False(GameObject.Find("SwipeAndTouch").GetComponent<SwipeAndTouch>().NoUpgrade);
        Assert.Equal(1, GameObject.Find("Protection").GetComponent<UnityEngine.UI.Text>().color.a);
    }

    [Fact]
    public void ATripleTapSpendsNothing()
    {
        Start();
        // A tap, a double, then a tap are expected to leave the light off and the single
        // Protection charge of a clean start unspent.
        Do("tap", "wait 0.5", "double", "tap", "wait 0.5");
        Assert.False(Ball.Light.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Protection"));
    }

    [Fact]
    public void SlowDownIsRefusedAtRoadSpeedFiveOrLess()
    {
        StartWith("Slow", 2);
        Do("tap", "swipe down", "swipe down");
        Assert.Equal(2, GameScript.TranslateSpeed, 0.01);
        // Of the two seeded Slow charges, one is spent. The second swipe is refused without
        // raising NoUpgrade, so no blink starts.
        Assert.Equal(1, PlayerPrefs.GetInt("Slow"));
        Assert.False(GameObject.Find("SwipeAndTouch").GetComponent<SwipeAndTouch>().NoUpgrade);
    }

    [Fact]
    public void EachTutorialStepWaitsForItsOwnGesture()
    {
        Start();
        Do("tap", "swipe up", "wait 1.5");
        Assert.Equal(1, PlayerPrefs.GetInt("Study"));
        Do("double", "wait 0.5", "swipe down", "wait 1.5");
        Assert.Equal(2, PlayerPrefs.GetInt("Study"));
        // Each later tutorial step needs a restart with a charge seeded for its gesture.
        PlayerPrefs.SetInt("Run", 1);
        Start(false);
        Do("tap", "swipe up", "wait 1.5");
        Assert.Equal(3, PlayerPrefs.GetInt("Study"));
        Assert.True(Shown("down"));
        PlayerPrefs.SetInt("Slow", 1);
        Start(false);
        Do("tap", "swipe down");
        Assert.Equal(4, PlayerPrefs.GetInt("Study"));
        Assert.False(Shown("click") || Shown("up") || Shown("down"));
    }
}

/// <summary>
/// The rules of blade hits, levels and food life.
/// </summary>
public class BladeRules
{
    [Fact]
    public void ARedShieldTakesOneHitAndABlueOneTwo()
    {
        Start();
        Do("tap", "wait 0.5", "double", "wait 0.5");
        // The road position is recorded before the hit so that the one-unit knock-back can be
        // measured.
        float road = GameScript.MainRoad.transform.position.z;
        Do("hit");
        Assert.False(Ball.Light.activeSelf);
        Assert.True(GameScript.enabled);
        Assert.Equal(road - 1, GameScript.MainRoad.transform.position.z, 0.3);
        Assert.Equal(0.3, Ball.transform.localScale.z, 0.01);

        // StartWith clears the prefs, so the second half does not inherit saved state from the
        // first.
        StartWith("LvlBlue", 1);
        PlayerPrefs.SetInt("skin", 2);
        Start(false);
        Do("tap", "wait 0.5", "double", "wait 0.5", "hit");
        Assert.True(Ball.Light.activeSelf);
        Assert.Equal(4.6f, GameScript.MaxValue);
        Do("hit");
        Assert.False(Ball.Light.activeSelf);
        Assert.True(GameScript.enabled);
        // With no shield left, the third hit stops the game only after a short delay.
        Do("hit", "wait 0.1");
        Assert.False(GameScript.enabled);
    }

    [Fact]
    public void TheHitVibratesOnlyWhileMusicIsOn()
    {
        Start();
        Do("click Setting", "click Sound", "tap", "hit");
        // Session redirects the console into Output, so anything the game prints about vibration
        // would appear here.
        Assert.DoesNotContain("vibrates", Output.ToString());
    }

    [Fact]
    public void EveryTwoPointsALevelAndFoodLivesShorterFromFiveAndTen()
    {
        Start();
        // Four points from level 1 give level 3, at one level per two points.
        Do("tap", "pass", "pass", "pass", "pass");
        Assert.Equal(3, Levels.Level);
        Assert.Equal(14, Object.FindObjectsOfType<MovingLet>()[0].FoodLife.timeDestroy);
        Do("pass");
        Assert.Equal(3, Levels.Level);
        Do("pass");
        Assert.Equal(10, Object.FindObjectsOfType<MovingLet>()[0].FoodLife.timeDestroy);
        Do("pass", "pass", "pass", "pass");
        Assert.Equal(6, Levels.Level);
        Assert.Equal(8, Object.FindObjectsOfType<MovingLet>()[0].FoodLife.timeDestroy);
        Do("wait 8");
        Assert.Equal(8, Object.FindObjectsOfType<FoodLife>()[1].timeDestroy);
    }
}
