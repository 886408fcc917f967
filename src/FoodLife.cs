using UnityEngine;

/// <summary>
/// Counts a pickup's lifetime, blinks it near the end and then destroys it.
/// </summary>
public class FoodLife : MonoBehaviour
{
    [SerializeField] private float TimeLife; // Время жизни еды
    private float speed;
    public float timeDestroy = 14f;
    private MeshRenderer mr; // Рендер

    // Start is called before the first frame update
    void Start()
    {
        // Получаем рендер
        mr = transform.GetComponent<MeshRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        // Adds a fixed step per frame rather than elapsed time, so the lifetime depends on frame
        // rate: 14 takes 700 frames.
        TimeLife += 0.02f;
        if (TimeLife >= timeDestroy)
        {
            // Удаляем еду
            Destroy(gameObject);
        }
        // Включение мигания если пошел третий цикл
        else if (TimeLife > timeDestroy - 2)
        {
            speed = 6;
            mr.material.color = new Color(mr.material.color.r, mr.material.color.g, mr.material.color.b, Mathf.PingPong(Time.time * speed, 1f));
        }
    }
}
