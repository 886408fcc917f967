/*
 * Holds the per-level speeds and applies them. ChangeLevel pushes the current road and sphere
 * speeds into Game and Shere, then raises them for the next call: large steps while the score is
 * under 70, small ones after. Awake finds Shere and the Vint object's RotationSword and applies
 * the first level at once, so Game must already be linked.
 */
using System.Collections.Generic;
using UnityEngine;

public class Levels : MonoBehaviour
{
    public static int Level = 1;
    public int NumberLvl = 1;

    public float SpeedMovingRoad = 7f; // - road
    public float SpeedRotationShere = 200f;//Sphere rotation

    // speed vint
    public List<float> ListSpeedVint = new List<float>();
    float MinRange = 50f;
    float MaxRange = 55f;

    public Shere Shere;
    public Game Game;
    RotationSword RotationSword;

    void Awake()
    {
            Shere = GameObject.FindGameObjectWithTag("Player").GetComponent<Shere>();
            RotationSword = GameObject.Find("Vint").GetComponent<RotationSword>();
            ChangeLevel();
    }
    public void ChangeLevel()
    {
       
        // Adds five random speeds between MinRange and MaxRange. The list only grows here, so
        // callers clear it first, as MovingLet does.
        for (int i = 0; i < 5; ++i)
        {
            ListSpeedVint.Add(Random.Range(MinRange, MaxRange));
        }

        // The values applied are those from before the bump: the first call sets road 7 and sphere
        // 200, then leaves 7.2 and 203 for the next level.
        if (MovingLet.score < 70)
        {
            Shere.speed = SpeedRotationShere;
            Game.TranslateSpeed = SpeedMovingRoad;

            MinRange += 2f;
            MaxRange += 2f;
            SpeedMovingRoad += 0.2f;
            SpeedRotationShere += 3f;

            RotationSword.ComputeSpeed();
        }
        else
        {
            Shere.speed = SpeedRotationShere;
            Game.TranslateSpeed = SpeedMovingRoad;

            MinRange += 0.05f;
            MaxRange += 0.05f;
            SpeedMovingRoad += 0.005f;
            SpeedRotationShere += 0.005f;

            RotationSword.ComputeSpeed();
        }

    }
}
