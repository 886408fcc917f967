/*
 * Builds the Winter scene in code and wires every script field as a scene file would, then hands
 * that build to the host under the name "Winter". Build runs only during a host load while its
 * Loading flag is set, so no script wakes until every object and reference exists. Ordering inside
 * Build matters only for values read while building, such as the menu array that is filled before
 * its wiring loop. New, Ui, Label, Clickable and Blades make the objects, and MakePrefab pulls the
 * food and blade-group templates out of the scene.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scene "Winter" from the game's scripts and wires their fields as the inspector
/// would. The art is blank: sprites are only names, materials are plain.
/// </summary>
public static class WinterScene
{
    /// <summary>
    /// Registers the scene, so that SceneManager.LoadScene("Winter") builds it.
    /// </summary>
    public static void Register()
    {
        // Only stores Build; nothing is created until LoadScene marks the scene and a frame ends.
        Host.AddScene("Winter", Build);
    }

    static void Build()
    {
        Sprite soundOn = new Sprite { name = "soundOn" };
        Sprite soundOff = new Sprite { name = "soundOff" };

        // Tagged MainCamera so Camera.main finds it; Show reads Levels from this camera, and
        // Levels gets its Game below.
        GameObject camera = New("Main Camera", null, typeof(Camera), typeof(Coins), typeof(Levels));
        camera.tag = "MainCamera";
        GameObject storeDataObj = New("StoreData", null, typeof(StoreData));
        storeDataObj.tag = "StoreData";
        StoreData storeData = storeDataObj.GetComponent<StoreData>();
        GameObject music = New("Music", null, typeof(AudioSource));

        // The ball, its shield light (red at first, off) and its trail.
        GameObject ball = New("Player", null, typeof(BoxCollider), typeof(Shere));
        // The Player tag is what Play's hit and eat commands look up to deliver their trigger.
        ball.tag = "Player";
        // x 3.45 is the lane shared by the ball, the play area, the road pieces, the blades and
        // the MovingLet.
        ball.transform.localPosition = new Vector3(3.45f, 0.5f, 0);
        GameObject light = New("Light", ball, typeof(Light));
        light.GetComponent<Light>().color = new Color(1, 0, 0, 1);
        light.GetComponent<Light>().range = 0.6f;
        // Starts inactive, so Show prints the shield as off; its red channel of 1 is what Show
        // calls red.
        light.SetActive(false);
        GameObject sled = New("Sled", ball);
        sled.transform.localScale = new Vector3(0.2f, 0.06f, 4f);
        // The only Animator built here, so it is the one whose "Animat" integer Show reads.
        New("PlayerModel", null, typeof(Animator), typeof(AnimationPlayer));

        // The play area: StartGame comes first, so that it disables Game before Game can start.
        GameObject touchScreen = New("TouchScreen", null, typeof(BoxCollider), typeof(StartGame), typeof(Game));
        touchScreen.transform.localPosition = new Vector3(3.45f, 4.7f, 0);
        Game game = touchScreen.GetComponent<Game>();

        // The road: three "Road" pieces 20 long and four "RodeWin" side pieces, and the recycler.
        GameObject mainRoad = New("MainRoad", null);
        // Tags equal the names so that Step finds the pieces by tag: Road pieces sit at x 3.45 and
        // z 0, 20, 40, and RodeWin pieces at x 0 and z 0, 20, 40, 60.
        foreach (string tag in new[] { "Road", "RodeWin" })
        {
            for (int i = 0; i < (tag == "Road" ? 3 : 4); i++)
            {
                GameObject piece = New(tag, mainRoad, typeof(BoxCollider));
                piece.tag = tag;
                piece.transform.localPosition = new Vector3(tag == "Road" ? 3.45f : 0, 0, 20 * i);
            }
        }
        // At z -20, this box is sent any road piece at z -20 or lower, so the piece starting at z
        // 0 reaches it after scrolling 20 units back.
        New("MovingBox", null, typeof(BoxCollider), typeof(MovingBox)).transform.localPosition = new Vector3(3.45f, 0, -20);

        // The blades: one group in the scene, whose first blade is "Vint", and three prefabs.
        Levels levels = camera.GetComponent<Levels>();
        GameObject mainSword = New("MainSword", null);
        GameObject blades = Blades(3);
        blades.transform.parent = mainSword.transform;
        // The group's blades sit at local z 0, 10 and 20, so with MainSword at the origin they lie
        // at z 20, 30 and 40.
        blades.transform.localPosition = new Vector3(3.45f, 3, 20);
        // Child 0 of the first Blade is its Sword, because Blades creates Sword before Scoring; it
        // is renamed Vint but keeps the Sword tag, and only this RotationSword is given Levels.
        GameObject vint = blades.transform.GetChild(0).GetChild(0).gameObject;
        vint.name = "Vint";
        vint.GetComponent<RotationSword>().Levels = levels;

        GameObject food = New("Food", null, typeof(BoxCollider), typeof(MeshRenderer), typeof(FoodLife));
        food.tag = "Food";
        // Taken out of the scene, the food template is never woken and Show's food list ignores
        // it; SpawnFood.Food and MovingLet.FoodLife point at it.
        Host.MakePrefab(food);
        GameObject mainFood = New("MainFood", null);
        GameObject spawnFoodObj = New("SpawnFood", null, typeof(SpawnFood));
        SpawnFood spawnFood = spawnFoodObj.GetComponent<SpawnFood>();
        spawnFood.Food = food;
        spawnFood.MainFood = mainFood;

        // The game's own screen: coins, record, score, the time slider, power-up icons and hints.
        GameObject canvas = Ui("Canvas", null);
        GameObject moneyImage = Ui("MoneyImage", canvas, typeof(Image));
        Text coinsText = Label("Coins", moneyImage, "0");
        GameObject bestRecord = Ui("BestRecord", canvas);
        Text recordText = Label("Record", bestRecord, "0");
        Text tapToPlay = Label("TapToPlay", canvas, "Tap to play");
        Text scoreText = Label("Score", canvas, "0");
        GameObject sliderTime = Ui("SliderTime", canvas, typeof(Slider));
        sliderTime.SetActive(false);
        GameObject upgradeRun = Ui("UpgradeRun", canvas, typeof(Image));
        GameObject upgradeSlowTimer = Ui("UpgradeSlowTimer", canvas, typeof(Image));
        GameObject activeProtection = Ui("ActiveProtection", canvas, typeof(Image));
        // Parked at x -600, which Show treats as hidden.
        upgradeRun.transform.localPosition = new Vector3(-600, 300, 0);
        upgradeSlowTimer.transform.localPosition = new Vector3(-600, 200, 0);
        activeProtection.transform.localPosition = new Vector3(-600, 100, 0);
        Text runText = Label("Run", upgradeRun, "0");
        Text slowText = Label("Slow", upgradeSlowTimer, "0");
        Text protectionText = Label("Protection", activeProtection, "0");
        GameObject swipeObj = Ui("SwipeAndTouch", canvas, typeof(Image), typeof(SwipeAndTouch));
        // Fully transparent, so Show prints no flash until the alpha is raised.
        swipeObj.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        GameObject click = Ui("click", canvas, typeof(Image));
        GameObject up = Ui("up", canvas, typeof(Image));
        GameObject down = Ui("down", canvas, typeof(Image));
        click.SetActive(false);
        up.SetActive(false);
        down.SetActive(false);

        // The menu, with the sound panel, and the shop and skins panels.
        GameObject buttons = Ui("CanvasButton", null);
        // The fourth slot stays null until the Sound button exists, because that button lives
        // inside the sound panel created next; the wiring loop below needs all four slots filled.
        GameObject[] menu = { Clickable("Shop", buttons, typeof(ClickButtons)), Clickable("Setting", buttons, typeof(ClickButtons)),
            Clickable("Skins", buttons, typeof(ClickButtons)), null };
        GameObject soundPanel = Ui("SoundPanel", buttons);
        menu[3] = Clickable("Sound", soundPanel, typeof(ClickButtons));
        soundPanel.SetActive(false);

        GameObject shopPanel = Ui("ShopPanel", null);
        Text shopCoins = Label("ShopCoins", shopPanel, "0");
        Text shopRun = Label("ShopRun", shopPanel, "0");
        Text shopSlow = Label("ShopSlow", shopPanel, "0");
        Text shopProtection = Label("ShopProtection", shopPanel, "0");
        // All five shop buttons get identical references and differ only in name.
        foreach (string name in new[] { "CloseShop", "SlowSpeed", "SlowTimer", "ProtectPlayer", "SurpriseBox" })
        {
            ButtonsInShop shop = Clickable(name, shopPanel, typeof(ButtonsInShop)).GetComponent<ButtonsInShop>();
            shop.TouchScreen = touchScreen;
            shop.Buttons = buttons;
            shop.Runtext = runText;
            shop.SlowTimeText = slowText;
            shop.Protection = protectionText;
            shop.Run = shopRun;
            shop.Timer = shopSlow;
            shop.Protect = shopProtection;
        }
        // Deactivated only after its children exist; Show reports "shop" whenever this panel can
        // be found.
        shopPanel.SetActive(false);

        GameObject skinsPanel = Ui("SkinsPanel", null);
        Text skinsCoins = Label("SkinsCoins", skinsPanel, "0");
        // CloseSet has no Button; the two skin buttons do, and those two Buttons fill every Red
        // and Blue field below.
        GameObject[] skins = { Clickable("CloseSet", skinsPanel, typeof(ButtonsInSetting)),
            Clickable("ButtonSkin1", skinsPanel, typeof(ButtonsInSetting), typeof(Button)),
            Clickable("ButtonSkin2", skinsPanel, typeof(ButtonsInSetting), typeof(Button)) };
        // Button labels and coin images sit under their skin buttons, while the timer labels sit
        // on the panel itself.
        Text redButtonText = Label("RedButtonText", skins[1], "Upgrade: 100");
        Image redCoins = Ui("RedCoins", skins[1], typeof(Image)).GetComponent<Image>();
        Text redTimerText = Label("RedTimer", skinsPanel, "Timer sec: 3");
        Text blueButtonText = Label("BlueButtonText", skins[2], "Buy: 500");
        Image blueCoins = Ui("BlueCoins", skins[2], typeof(Image)).GetComponent<Image>();
        Text blueTimerText = Label("BlueTimer", skinsPanel, "Timer sec: 4.6");
        foreach (GameObject skin in skins)
        {
            ButtonsInSetting setting = skin.GetComponent<ButtonsInSetting>();
            setting.TouchScreen = touchScreen;
            setting.Buttons = buttons;
            setting.MoneyImage = moneyImage;
            setting.BestRecord = bestRecord;
            setting.TextOnMainForm = tapToPlay.gameObject;
            setting.MainMoneyText = coinsText;
            setting.SkinMoneyText = skinsCoins;
            setting.Red = skins[1].GetComponent<Button>();
            setting.Blue = skins[2].GetComponent<Button>();
            setting.RedButtonText = redButtonText;
            setting.RedTimerText = redTimerText;
            setting.BlueButtonText = blueButtonText;
            setting.BlueTimerText = blueTimerText;
            setting.RedCoins = redCoins;
            setting.BlueCoins = blueCoins;
        }
        skinsPanel.SetActive(false);

        // Wires all four menu buttons, Sound included, with the same references; a null slot in
        // menu would throw here.
        foreach (GameObject button in menu)
        {
            ClickButtons clickButtons = button.GetComponent<ClickButtons>();
            clickButtons.StoreData = storeData;
            clickButtons.ShopPanel = shopPanel;
            clickButtons.SkinsPanel = skinsPanel;
            clickButtons.Buttons = buttons;
            clickButtons.Sound = soundPanel;
            clickButtons.MoneyImage = moneyImage;
            clickButtons.BestRecord = bestRecord;
            clickButtons.TextOnMainForm = tapToPlay.gameObject;
            clickButtons.soundOn = soundOn;
            clickButtons.soundOff = soundOff;
            clickButtons.TouchScreen = touchScreen;
            clickButtons.game = game;
            clickButtons.Run = shopRun;
            clickButtons.Timer = shopSlow;
            clickButtons.Protect = shopProtection;
            clickButtons.Red = skins[1].GetComponent<Button>();
            clickButtons.Blue = skins[2].GetComponent<Button>();
            clickButtons.RedTimerText = redTimerText;
            clickButtons.RedButtonText = redButtonText;
            clickButtons.CoinsText = skinsCoins;
            clickButtons.BlueTimerText = blueTimerText;
            clickButtons.BlueButtonText = blueButtonText;
            clickButtons.RedCoins = redCoins;
            clickButtons.BlueCoins = blueCoins;
        }

        Coins coins = camera.GetComponent<Coins>();
        coins.CoinsText = coinsText;
        coins.ShopCoinsText = shopCoins;
        // Show reads the road speed and whether the road is moving through this field.
        levels.Game = game;

        storeData.Run = runText;
        storeData.SlowTimer = slowText;
        storeData.Protection = protectionText;
        storeData.Music = music;
        // StoreData is tied to the Sound button: its ClickButtons and the Image that Clickable
        // puts first on it.
        storeData.clickButtons = menu[3].GetComponent<ClickButtons>();
        storeData.soundImg = menu[3].GetComponent<Image>();

        Shere shere = ball.GetComponent<Shere>();
        shere.TouchScreen = touchScreen;
        shere.Light = light;
        shere.Music = music.GetComponent<AudioSource>();
        shere.Sled = sled;
        shere.SwipeAndTouch = swipeObj;
        shere.Slider = sliderTime.GetComponent<Slider>();

        game.CanvasButton = buttons;
        game.MainSword = mainSword;
        game.MainRoad = mainRoad;
        game.MainFood = mainFood;
        game.SpawnFood = spawnFood;
        game.SliderTime = sliderTime;
        game.up = up;
        game.down = down;
        game.click = click;
        game.UpgradeRun = upgradeRun;
        game.UpgradeSlowTimer = upgradeSlowTimer;
        game.ActiveProtection = activeProtection;
        game.SwipeAndTouchObj = swipeObj;
        game.StoreDataObj = storeDataObj;
        game.SpawnFoodObj = spawnFoodObj;

        StartGame startGame = touchScreen.GetComponent<StartGame>();
        startGame.TapToPlay = tapToPlay;
        // speedAnim is not public, so reflection sets it to 1 as an inspector value would be; if
        // the field were renamed, GetField would return null and this line would throw.
        typeof(StartGame).GetField("speedAnim", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(startGame, 1f);

        SwipeAndTouch swipe = swipeObj.GetComponent<SwipeAndTouch>();
        swipe.ProtectionShere = light;
        swipe.ShereObj = ball;
        swipe.TouchScreenObj = touchScreen;
        swipe.StoreDataObj = storeDataObj;
        swipe.up = up;
        swipe.down = down;
        swipe.click = click;

        GameObject movingLetObj = New("MovingLet", null, typeof(BoxCollider), typeof(MovingLet));
        // The MovingLet sits at z -2 in the ball's lane; Play's pass command sends blade colliders
        // to the first MovingLet it finds.
        movingLetObj.transform.localPosition = new Vector3(3.45f, 3, -2);
        MovingLet movingLet = movingLetObj.GetComponent<MovingLet>();
        movingLet.ScoreText = scoreText;
        movingLet.RecordText = recordText;
        // Three blade-group templates, with one, two and three blades, all taken out of the scene;
        // PrefabsVints is the MainSword parent that holds the scene's own group.
        movingLet.Vints = new[] { Host.MakePrefab(Blades(1)), Host.MakePrefab(Blades(2)), Host.MakePrefab(Blades(3)) };
        movingLet.PrefabsVints = mainSword;
        movingLet.Levels = levels;
        movingLet.FoodLife = food.GetComponent<FoodLife>();
    }

    /// <summary>
    /// A group of blades 10 apart: each blade turns a "Sword" and carries a scoring collider, the
    /// first tagged "Pilot", the others "Vint#2" and "Vint#3".
    /// </summary>
    static GameObject Blades(int count)
    {
        GameObject group = New("Blades" + count, null);
        for (int i = 0; i < count; i++)
        {
            GameObject blade = New("Blade", group);
            // Blades are 10 apart: a count of 3 puts them at local z 0, 10 and 20.
            blade.transform.localPosition = new Vector3(0, 0, 10 * i);
            // Sword is created first, so it is each blade's child 0, which Build relies on when it
            // picks out Vint.
            New("Sword", blade, typeof(BoxCollider), typeof(RotationSword)).tag = "Sword";
            // Tags by index: with count 3, i 0 gives Pilot, i 1 gives Vint#2 and i 2 gives Vint#3,
            // the three tags that Play's pass command and Show look for.
            New("Scoring", blade, typeof(BoxCollider)).tag = i == 0 ? "Pilot" : "Vint#" + (i + 1);
        }
        return group;
    }

    static GameObject New(string name, GameObject parent, params Type[] components)
    {
        GameObject gameObject = new GameObject(name, components);
        if (parent != null)
        {
            gameObject.transform.parent = parent.transform;
            // Resets the child to its parent's origin; callers then set their own local position.
            gameObject.transform.localPosition = new Vector3(0, 0, 0);
        }
        return gameObject;
    }

    /// <summary>
    /// A UI object; a canvas at the top is scaled 0.01, so that its units are pixels.
    /// </summary>
    static GameObject Ui(string name, GameObject parent, params Type[] components)
    {
        Type[] types = new Type[components.Length + 1];
        // RectTransform goes ahead of the caller's components, so every UI object has one.
        types[0] = typeof(RectTransform);
        components.CopyTo(types, 1);
        GameObject gameObject = New(name, parent, types);
        if (parent == null)
        {
            // Only top-level UI is scaled; children take the 0.01 from their parent.
            gameObject.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
        }
        return gameObject;
    }

    static Text Label(string name, GameObject parent, string text)
    {
        Text label = Ui(name, parent, typeof(Text)).GetComponent<Text>();
        label.text = text;
        return label;
    }

    static GameObject Clickable(string name, GameObject parent, params Type[] components)
    {
        Type[] types = new Type[components.Length + 2];
        // Image first, then a BoxCollider: the collider is what Play's click command checks for
        // before it sends OnMouseUpAsButton, and the Image is what StoreData.soundImg takes from
        // the Sound button.
        types[0] = typeof(Image);
        types[1] = typeof(BoxCollider);
        components.CopyTo(types, 2);
        return Ui(name, parent, types);
    }
}
