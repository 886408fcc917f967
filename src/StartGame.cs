/*
 * Keeps the Game component on this object disabled until the first tap, pulsing TapToPlay's alpha
 * meanwhile. The tap enables Game and hides the text.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartGame : MonoBehaviour
{
    Game script;
    public Text TapToPlay;


    [SerializeField,Range(0,10)]
    float speedAnim;

    void Start()
    {
        script = GetComponent<Game>();
        script.enabled = false;
    }

    private void Update()
    {
        if (TapToPlay.enabled)
        {
            TapToPlay.color = new Color(TapToPlay.color.r, TapToPlay.color.g, TapToPlay.color.b, Mathf.PingPong(Time.time * speedAnim, 1));
        }
       
    }

    private void OnMouseUp()
    {
        if (!script.enabled)
        {
            script.enabled = true;
            TapToPlay.enabled = false;
        }
    }


}
