/*
 * Counts score and drives level-ups. Hitting a Pilot, Vint#2 or Vint#3 trigger adds a point and
 * destroys the parent of the object hit. A Pilot hit also spawns a random Vints prefab at a fixed
 * spot under PrefabsVints. Update saves new records, and every two points it raises Levels.Level,
 * refills the speed list and shortens FoodLife.timeDestroy.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MovingLet : MonoBehaviour
{

    /// <summary>
    /// Static, so it carries across scene reloads; Game.RestartGame resets it to 0.
    /// </summary>
    public static int score = 0;
    public Text ScoreText;
    public Text RecordText;
    /// <summary>
    /// Score at the last level change; Start sets it, so counting after a reload begins from the
    /// current score.
    /// </summary>
    public static int CountScoreOnStartLevel;
    GameObject VintInst;
    public GameObject[] Vints = new GameObject[3];
    public GameObject PrefabsVints;
    public Levels Levels;
    public FoodLife FoodLife;
    List<float> LevelList;

    void Start()
    {
        CountScoreOnStartLevel = score;
        RecordText.text = PlayerPrefs.GetInt("Record").ToString();
        // This is the same list object as Levels.ListSpeedVint, so the Clear below empties Levels'
        // list before ChangeLevel refills it with five entries.
        LevelList = Levels.ListSpeedVint;
    }


    void Update()
    {
        if (PlayerPrefs.GetInt("Record") < score)
        {
            PlayerPrefs.SetInt("Record", score);
            RecordText.text = PlayerPrefs.GetInt("Record").ToString();
        }

        // Equality test on points gained since the last level change: going from 4 to 6 fires a
        // level change and moves the base to 6.
        if (score - CountScoreOnStartLevel == 2)
        {
            CountScoreOnStartLevel = score;
            Levels.Level++;
            LevelList.Clear();
            Levels.ChangeLevel();

            // Food lasts 8 s when the score is above 9, 10 s above 4, and at 4 or less the value
            // is left unchanged.
            if(score > 9)
            {
                FoodLife.timeDestroy = 8f;
            }
            else if(score > 4)
            {
                FoodLife.timeDestroy = 10f;
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Pilot")
        {
            ++score;
            Destroy(other.transform.parent.gameObject);
            VintInst = Instantiate(Vints[Random.Range(0, Vints.Length)], new Vector3(3.45f, 3f, 42f), Quaternion.identity);
            VintInst.transform.parent = PrefabsVints.transform;
            ScoreText.text = score.ToString();

        }
        if (other.tag == "Vint#2")
        {
            ++score;
            Destroy(other.transform.parent.gameObject);
            ScoreText.text = score.ToString();
        }
        if (other.tag == "Vint#3")
        {
            ++score;
            Destroy(other.transform.parent.gameObject);
            ScoreText.text = score.ToString();
        }
    }
}
