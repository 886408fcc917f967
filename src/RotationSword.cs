/*
 * Spins this object's parent about its forward axis every frame. The direction is chosen at random
 * in Start, and the speed is picked from the Levels speed list.
 */
using UnityEngine;

public class RotationSword : MonoBehaviour
{
    public float speed; 
    public Levels Levels;
    bool right;
    Transform Rotate;
    void Start()
    {
        Levels = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Levels>();
        Rotate = GetComponent<Transform>();
        right = Random.value > .5f;//определяем в какую сторону крутят все мечи
        ComputeSpeed(); //вычисляем скороть в зависимости от уровня 
    }

    void Update()
    {
        if (right == true)
        {

            transform.parent.Rotate(Rotate.forward * speed * Time.deltaTime);
        }

        else
        {

            transform.parent.Rotate(Rotate.forward * -speed * Time.deltaTime);
        }

    }
    public void ComputeSpeed()
    {
        // Int Random.Range excludes the upper bound, so any valid index can come out; an empty
        // list throws.
        speed = Levels.ListSpeedVint[Random.Range(0, Levels.ListSpeedVint.Count)];
    }


}
