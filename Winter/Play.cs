/*
 * Drives the Winter scene from typed commands, with every frame fixed at 1/60 s. Start registers
 * and loads the scene. Command turns a verb into pointer events or into mouse and trigger messages
 * sent straight to scripts, runs the frames that verb needs through Step, then prints the state
 * with Show. Step is the only place time advances: it runs one host frame, then sends each road
 * piece at or behind a MovingBox to that box as a trigger. Show reads whatever UI and world
 * objects can be found at that moment, so it must come after the Steps that settle a command.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Plays the scene "Winter" as the host does: frames of 1/60 s, the player's touches and clicks,
/// and the colliders that meet; prints what the screen and the 3D view show after each command.
/// </summary>
public static class Play
{
    /// <summary>
    /// Every Step advances the host by exactly this, so half a second of waiting is 30 frames.
    /// </summary>
    const float Frame = 1f / 60;

    /// <summary>
    /// Loads "Winter" at the end of a first frame, and shows it after the next.
    /// </summary>
    public static void Start()
    {
        // Registration must come before LoadScene, which only marks the scene: the first Step
        // builds and wakes it at the end of its frame, and the second runs Start and the first
        // Update on the new objects.
        WinterScene.Register();
        SceneManager.LoadScene("Winter");
        Step();
        Step();
        Show();
    }

    /// <summary>
    /// Runs one typed command; false for "quit".
    /// </summary>
    public static bool Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string verb = words.Length > 0 ? words[0] : "";
        string argument = words.Length > 1 ? words[1] : "";
        // Negative or unparsable seconds leave hasSeconds false, so "hold" and "wait" fail their
        // guards and fall to the default usage message; so does a swipe that is neither up nor
        // down.
        bool hasSeconds = float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds) && seconds >= 0;
        switch (verb)
        {
            case "quit":
                return false;
            case "tap":
                Tap();
                break;
            case "double":
                Tap();
                // Each Tap takes two frames (press, release), so 0.1 − 2/60 s rounds to 4 more
                // frames and the second press lands 6 frames, 0.1 s, after the first.
                Wait(0.1f - 2 * Frame);
                Tap();
                break;
            case "hold" when hasSeconds:
                Press();
                Wait(seconds);
                Release(true);
                break;
            case "swipe" when argument == "up" || argument == "down":
                Press();
                // The delta is 5% of the screen height, positive for up; a 1920-pixel-high screen
                // gives 96 pixels.
                PointerEventData drag = new PointerEventData { delta = new Vector2(0, (argument == "up" ? 0.05f : -0.05f) * Screen.height) };
                Pointer<IBeginDragHandler>(handler => handler.OnBeginDrag(drag));
                Pointer<IDragHandler>(handler => handler.OnDrag(drag));
                Step();
                // No click on release, because the pointer dragged.
                Release(false);
                break;
            case "click":
                GameObject button = GameObject.Find(argument);
                // Only objects with a collider count as buttons; the scene's Clickable helper
                // gives one to every button.
                if (button == null || button.GetComponent<Collider>() == null)
                {
                    Console.WriteLine("No button \"" + argument + "\" on the screen.");
                    return true;
                }
                button.SendMessage("OnMouseUpAsButton");
                Step();
                break;
            case "wait" when hasSeconds:
                Wait(seconds);
                break;
            case "pass":
            case "hit":
            case "eat":
                string[] tags = verb == "pass" ? new[] { "Pilot", "Vint#2", "Vint#3" } : verb == "hit" ? new[] { "Sword" } : new[] { "Food" };
                // Ahead sorts by z ascending, so this is the matching collider with the lowest z,
                // whether or not it is still in front of the ball.
                Collider nearest = Ahead(tags).FirstOrDefault();
                if (nearest == null)
                {
                    Console.WriteLine("Nothing ahead to " + verb + ".");
                    return true;
                }
                // Passed blades are reported to the first MovingLet found; hits and food go to the
                // object tagged Player.
                GameObject receiver = verb == "pass" ? Object.FindObjectsOfType<MovingLet>()[0].gameObject : GameObject.FindGameObjectWithTag("Player");
                receiver.SendMessage("OnTriggerEnter", nearest);
                Step();
                if (verb == "hit")
                {
                    // A hit without a shield loads the scene again: one more frame starts it.
                    Step();
                }
                break;
            default:
                // Returns before Show, so a malformed command prints only this line.
                Console.WriteLine("Unknown command \"" + line.Trim() + "\": tap, double, hold S, swipe up, swipe down, click NAME, wait S, pass, hit, eat, quit.");
                return true;
        }
        Show();
        return true;
    }

    static void Tap()
    {
        Press();
        Release(true);
    }

    static void Press()
    {
        Pointer<IPointerDownHandler>(handler => handler.OnPointerDown(new PointerEventData()));
        // One frame runs so the press is held for at least a frame before any release.
        Step();
    }

    /// <summary>
    /// The finger lifts: OnMouseUp to the play area, then pointer up and, unless it dragged, click.
    /// </summary>
    static void Release(bool click)
    {
        // The null-conditional skips OnMouseUp when no object named TouchScreen can be found.
        GameObject.Find("TouchScreen")?.SendMessage("OnMouseUp");
        Pointer<IPointerUpHandler>(handler => handler.OnPointerUp(new PointerEventData()));
        if (click)
        {
            Pointer<IPointerClickHandler>(handler => handler.OnPointerClick(new PointerEventData()));
        }
        Step();
    }

    static void Pointer<T>(Action<T> send)
    {
        // Only enabled behaviours implementing T get the event, in the order FindObjectsOfType
        // returns them; the cast goes through object because T has no constraint.
        foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.enabled && b is T))
        {
            send((T)(object)behaviour);
        }
    }

    static void Wait(float seconds)
    {
        // Rounded to whole frames: 0.5 s gives 30, and anything under 1/120 s gives none.
        for (int frames = (int)Math.Round(seconds / Frame); frames > 0; frames--)
        {
            Step();
        }
    }

    /// <summary>
    /// One frame; then a road piece that has scrolled past the recycler enters its trigger.
    /// </summary>
    static void Step()
    {
        Host.RunFrame(Frame);
        foreach (MovingBox box in Object.FindObjectsOfType<MovingBox>())
        {
            // A piece is sent again on every frame it stays at or behind the box; with the box at
            // z -20, a piece starting at z 0 is sent once it has scrolled 20 units back.
            foreach (Collider piece in Ahead("Road", "RodeWin").Where(p => p.transform.position.z <= box.transform.position.z))
            {
                box.gameObject.SendMessage("OnTriggerEnter", piece);
            }
        }
    }

    static IEnumerable<Collider> Ahead(params string[] tags)
    {
        return Object.FindObjectsOfType<Collider>().Where(c => tags.Contains(c.tag)).OrderBy(c => c.transform.position.z);
    }

    static void Show()
    {
        Levels levels = Camera.main.GetComponent<Levels>();
        Game game = levels.Game;
        Shere ball = levels.Shere;
        // The first panel found wins, so an open shop shows as "shop" even if the menu also
        // exists, and "game" means none of the three is found.
        string panel = GameObject.Find("ShopPanel") != null ? "shop" : GameObject.Find("SkinsPanel") != null ? "skins"
            : GameObject.Find("CanvasButton") != null ? "menu" : "game";
        List<string> parts = new List<string>();
        foreach (Graphic graphic in Object.FindObjectsOfType<Graphic>().Where(g => g.enabled))
        {
            Text text = graphic as Text;
            Image image = graphic as Image;
            // Only partly transparent graphics mention their alpha; 0.5 prints " (alpha 0.5)".
            string alpha = graphic.color.a < 1 ? " (alpha " + Number(graphic.color.a) + ")" : "";
            if (text != null)
            {
                parts.Add(text.gameObject.name + " \"" + text.text + "\"" + alpha);
            }
            else if (image.gameObject.name == "SwipeAndTouch")
            {
                // Null entries are dropped when the line is joined, so "flash" appears only while
                // the panel's alpha is above zero.
                parts.Add(image.color.a > 0 ? "flash" : null);
            }
            else if (image.sprite != null || new[] { "click", "up", "down" }.Contains(image.gameObject.name))
            {
                parts.Add(image.gameObject.name + (image.sprite != null ? " icon " + image.sprite.name : " hint"));
            }
            else if (new[] { "UpgradeRun", "UpgradeSlowTimer", "ActiveProtection" }.Contains(image.gameObject.name) && image.transform.localPosition.x > -600)
            {
                parts.Add(image.gameObject.name + " shown" + alpha);
            }
        }
        foreach (Slider slider in Object.FindObjectsOfType<Slider>())
        {
            parts.Add("time " + Number(slider.value) + "/" + Number(slider.maxValue));
        }
        Console.WriteLine("Screen [" + panel + "] " + string.Join(" | ", parts.Where(p => p != null)));

        // Red means a red channel of exactly 1, blue means any other colour, and off means the
        // light is inactive.
        string shield = ball.Light.activeSelf ? (ball.Light.GetComponent<Light>().color.r == 1 ? "red" : "blue") : "off";
        Console.WriteLine("World: road " + Number(game.TranslateSpeed) + (game.MovingRoad ? " moving" : " stopped")
            + ", ball " + Number(ball.transform.localScale.z) + ", shield " + shield + ", level " + Levels.Level
            + ", blades at z " + string.Join(" ", Ahead("Pilot", "Vint#2", "Vint#3").Select(c => Number(c.transform.position.z)))
            + ", food at z " + string.Join(" ", Ahead("Food").Select(c => Number(c.transform.position.z)))
            + ", music " + (GameObject.Find("Music").GetComponent<AudioSource>().enabled ? "on" : "off")
            + ", animator " + Object.FindObjectsOfType<Animator>()[0].GetInteger("Animat"));
    }

    static string Number(float value)
    {
        // 0.333 prints 0.33 and 2 prints 2; the invariant culture keeps a dot as the decimal sign.
        return value.ToString("0.##", CultureInfo.InvariantCulture);
    }
}
