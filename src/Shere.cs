/*
 * Controls the player's sphere. While Game's road moves and rotation is on, it spins and grows
 * toward scale 1.5, along with its light range and trail. For 1.3 s after eating food it shrinks
 * toward 0.3 instead. A lit shield absorbs sword hits, two for blue and one for red, and each
 * absorbed hit pushes the track back and resets the size. Without a shield, a hit tallies coins
 * and restarts the game through Game.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Shere : MonoBehaviour
{
    public float speed;
    public GameObject TouchScreen;
    private Game game;
    StoreData StoreData;
    public GameObject Light;
    Light LightS;
    Color BlueColor;
    Color RedColor;
    public AudioSource Music;
    private float ColorZise;
    /// <summary>
    /// Hits taken by the blue shield; the second hit removes the shield and resets this to 0.
    /// </summary>
    int CountCollisions = 0;
    /// <summary>
    /// True while shrinking after food; LessTimer clears it.
    /// </summary>
    public bool Less = false;
    /// <summary>
    /// Per-frame scale steps: going from 0.3 to 1.5 takes 300 frames of growth, and from 1.5 to 0.3
    /// takes 120 frames of shrinking.
    /// </summary>
    private float PlusChangeOn = 0.004f;
    private float MinusChangeOn = 0.010f;
    public GameObject Sled;
    public GameObject SwipeAndTouch;
    Image ImgSw;
    Transform SizeShere;

    public Slider Slider;
    float MaxValueSlider;

    void Start()
    {
        LightS = Light.GetComponent<Light>();
        game = TouchScreen.GetComponent<Game>();
        StoreData = GameObject.Find("StoreData").GetComponent<StoreData>();
        ImgSw = SwipeAndTouch.GetComponent<Image>();
        SizeShere = GetComponent<Transform>();
        RedColor = new Color(1, 0, 0, 1);
        BlueColor = new Color(0, 1, 1, 1);
    }

    void Update()
    {
        // Scale and light changes are per frame, not scaled by deltaTime, so they run faster at
        // higher frame rates.
        if (game.MovingRoad && game.StartRotationShere)
        {
            transform.Rotate(Vector3.right * speed * Time.deltaTime);

            // At 1.5 or above with Less false, nothing changes size.
            if (SizeShere.localScale.z < 1.5f && !Less)
            {
                SizeShere.localScale += new Vector3(PlusChangeOn, PlusChangeOn, PlusChangeOn);
                LightS.range += 0.005f;
                Sled.transform.localScale += new Vector3(PlusChangeOn, 0, 0);

            }
            else
            {
                if (Less == true)
                {
                    if (SizeShere.localScale.z > 0.3f)
                    {
                        SizeShere.localScale -= new Vector3(MinusChangeOn, MinusChangeOn, MinusChangeOn);
                        // The light range stops dropping near 0.6, the same value a hit resets it
                        // to.
                        if (LightS.range >= 0.6f)
                        {
                            LightS.range -= 0.006f;
                        }
                        Sled.transform.localScale -= new Vector3(MinusChangeOn, 0f, 0f);

                    }
                }

            }
        }
    }

    /// <summary>
    /// Turns on the shield light and sets the slider maximum from the upgrade level of the current
    /// skin: red 3 to 4.5, blue 4.5 to 4.8.
    /// </summary>
    public void CheckedProt()
    {
        Light.SetActive(true);

        // Skins other than 1 and 2 still light the shield but leave the cap unchanged, and only
        // upgrade levels 0 to 3 are mapped.
        if (StoreData.skin == 1)
        {
            if (StoreData.LvlUpgradeRed == 0)
            {
                Slider.maxValue = 3f;
                game.MaxValue = 3f;
            }
            if (StoreData.LvlUpgradeRed == 1)
            {
                Slider.maxValue = 3.5f;
                game.MaxValue = 3.5f;
            }
            if (StoreData.LvlUpgradeRed == 2)
            {
                Slider.maxValue = 4f;
                game.MaxValue = 4f;
            }
            if (StoreData.LvlUpgradeRed == 3)
            {
                Slider.maxValue = 4.5f;
                game.MaxValue = 4.5f;
            }
        }
        else if (StoreData.skin == 2)
        {
            // Only the blue skin recolors the light here. The red branch of OnTriggerEnter needs
            // the light to match RedColor.
            LightS.color = BlueColor;

            if (StoreData.LvlUpgradeBlue == 0)
            {
                Slider.maxValue = 4.5f;
                game.MaxValue = 4.5f;
            }
            if (StoreData.LvlUpgradeBlue == 1)
            {
                Slider.maxValue = 4.6f;
                game.MaxValue = 4.6f;
            }
            if (StoreData.LvlUpgradeBlue == 2)
            {
                Slider.maxValue = 4.7f;
                game.MaxValue = 4.7f;
            }
            if (StoreData.LvlUpgradeBlue == 3)
            {
                Slider.maxValue = 4.8f;
                game.MaxValue = 4.8f;
            }


        }

    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Sword")
        {
            if (Light.activeSelf)
            {
                // The shield type is read from the light's color. A light matching neither preset
                // neither absorbs the hit nor ends the run.
                if (LightS.color == BlueColor)
                {
                    CountCollisions++;
                    // On the first hit the count is 1, so the shield stays; the second hit makes
                    // it 2 and takes the else branch.
                    if (CountCollisions < 2)
                    {
                        // Shifts road, sword and food 1 unit along -z, flashes the swipe image at
                        // half alpha for 0.1 s, and resets sphere scale, light range and trail.
                        game.MainRoad.transform.position += new Vector3(0, 0, -1);
                        game.MainSword.transform.position += new Vector3(0, 0, -1);
                        game.MainFood.transform.position += new Vector3(0, 0, -1);
                        ImgSw.color = new Color(1, 1, 1, 0.5f);
                        StartCoroutine(Swip());
                        transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                        LightS.range = 0.6f;
                        Sled.transform.localScale = new Vector3(0.2f, 0.06f, 4f);
                        if (Music.enabled)
                        {
                            Handheld.Vibrate();
                        }
                    }
                    else
                    {
                        CountCollisions = 0;
                        Light.SetActive(false);
                        game.MainRoad.transform.position += new Vector3(0, 0, -1);
                        game.MainSword.transform.position += new Vector3(0, 0, -1);
                        game.MainFood.transform.position += new Vector3(0, 0, -1);
                        ImgSw.color = new Color(1, 1, 1, 0.5f);
                        StartCoroutine(Swip());
                        transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                        LightS.range = 0.6f;
                        Sled.transform.localScale = new Vector3(0.2f, 0.06f, 4f);
                        if (Music.enabled)
                        {
                            Handheld.Vibrate();
                        }
                    }

                }
                else if (LightS.color == RedColor)
                {
                    Light.SetActive(false);
                    game.MainRoad.transform.position += new Vector3(0, 0, -1);
                    game.MainSword.transform.position += new Vector3(0, 0, -1);
                    game.MainFood.transform.position += new Vector3(0, 0, -1);
                    ImgSw.color = new Color(1, 1, 1, 0.5f);
                    StartCoroutine(Swip());
                    transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                    LightS.range = 0.6f;
                    Sled.transform.localScale = new Vector3(0.2f, 0.06f, 4f);
                    // Losing the red shield also drops both caps back to 3, the red level-0 value.
                    Slider.maxValue = 3f;
                    game.MaxValue = 3f;
                    if (Music.enabled)
                    {
                        Handheld.Vibrate();
                    }
                }
            }
            else
            {
                // Unshielded hit: coins are tallied on the Main Camera, Game reloads the scene,
                // and the static level returns to 1.
                GameObject.Find("Main Camera").GetComponent<Coins>().CalCoins();
                GameObject.Find("TouchScreen").GetComponent<Game>().RestartGame();
                Levels.Level = 1;
                if (Music.enabled)
                {
                    Handheld.Vibrate();
                }
            }
        }

        // A new pickup cancels the pending LessTimer, so shrinking lasts 1.3 s after the last
        // pickup.
        if (other.tag == "Food")
        {
            Destroy(other.gameObject);
            Less = true;
            CancelInvoke("LessTimer");
            Invoke("LessTimer", 1.3f);
        }
    }

    /// <summary>
    /// Hides the swipe image again 0.1 s after a hit flash.
    /// </summary>
    IEnumerator Swip()
    {
        yield return new WaitForSeconds(0.1f);
        ImgSw.color = new Color(255, 255, 255, 0);
    }

    void LessTimer()
    {
        Less = false;
    }
}
