using UnityEngine;

/// <summary>
/// Switches the Animator between two states depending on whether the road is moving.
/// </summary>
public class AnimationPlayer : MonoBehaviour
{
    private Game game;
    private Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        game = GameObject.Find("TouchScreen").GetComponent<Game>();
    }

    // Update is called once per frame
    void Update()
    {
        // Set every frame; 1 is used while the road is stopped and 2 while it moves.
        if (game.MovingRoad == false)
        {
            anim.SetInteger("Animat", 1);
        }
        else
        {
            anim.SetInteger("Animat", 2);
        }
    }
}
