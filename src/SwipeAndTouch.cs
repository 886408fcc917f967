/*
 * Turns pointer input on this object into game actions. Holding longer than 0.1 s stops the road
 * until release. A double tap within 0.3 s spends a protection charge, and starting a vertical
 * swipe spends a run or slow charge for one second. Charge counts live in StoreData, are saved to
 * PlayerPrefs and shown in their labels. A missing charge sets game.CallFuncittion at most once,
 * guarded by NoUpgrade. A visible tutorial hint advances the saved Study step when its action
 * succeeds.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;

public class SwipeAndTouch : MonoBehaviour, IDragHandler, IBeginDragHandler, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{
    private Game game;
    private Shere shere;
    private StoreData StoreData;
    private Levels Levels;

    private bool Upgrade;//если мы используем усиление
    private bool Click; //для захвата времени на замедление или ускорение
    private bool Down; //нажатие на экран

    public float CountClicks;//счет для нажатий на экран
    public GameObject ProtectionShere; //Защитная сфера
    public bool NoUpgrade; //Если ускорителей нет то вызвываем функцию из game на оставление очка

    public GameObject ShereObj;
    public GameObject TouchScreenObj;
    public GameObject StoreDataObj;
    public GameObject up;
    public GameObject down;
    public GameObject click;

    void Start()
    {
        shere = ShereObj.GetComponent<Shere>();
        game = TouchScreenObj.GetComponent<Game>();
        StoreData = StoreDataObj.GetComponent<StoreData>();
        Levels = Camera.main.GetComponent<Levels>();
    }
    /// <summary>
    /// Keeps the road moving on every frame with no press held, which also undoes a late TimerPress
    /// after an early release.
    /// </summary>
    void Update()
    {
        if (Down == false)
        {
            game.MovingRoad = true;
        }
    }

    /// <summary>
    /// Click stays true until TimerPress runs, so extra presses within 0.1 s start no second timer.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData) //включаем таймер посля нажатия экрана
    {
        if (game.StartGame == true && Click == false)
        {
            Click = true;
            Invoke("TimerPress", 0.1f);
            Down = true;

        }

    }
    public void OnPointerClick(PointerEventData eventData) //подсчет двойного нажатия на сферу( для защиты)
    {

        if (game.StartGame == true)
        {
            CountClicks += 1;
            // The first tap opens a 0.3 s window; a third tap inside it resets the count, so
            // triple taps do nothing.
            if (CountClicks == 1)
            {
                Invoke("TimerDoubleClick", 0.3f);
            }

            else if (CountClicks > 2)
            {
                CountClicks = 0;
            }
        }

    }

    void TimerDoubleClick() //результат
    {
        if (CountClicks == 1)
        {
            CountClicks = 0;

        }
        // Reached only with exactly two taps in the window, for example at 0 s and 0.2 s.
        if (CountClicks == 2)//если все успешно
        {
            if (ProtectionShere.activeSelf == false && StoreData.CountProtection > 0)//если защиты не было и она есть то применяем
            {
                shere.CheckedProt();
                StoreData.CountProtection -= 1;
                PlayerPrefs.SetInt("Protection", StoreData.CountProtection);
                StoreData.Protection.text = PlayerPrefs.GetInt("Protection").ToString();
                game.rightProt = true;
                CountClicks = 0;
                if(click.activeSelf == true)
                {
                    // The click hint being shown means tutorial step 2 is done, so it is saved
                    // before calling game.Study().
                    PlayerPrefs.SetInt("Study", 2);
                    click.SetActive(false);
                    game.Study();                   
                }

            }

            else if (StoreData.CountProtection <=0 && NoUpgrade == false) //если защита закончилось
            {
                CountClicks = 0;
                game.CallFuncittion = true;
                game.rightProt = true;
                NoUpgrade = true;
            }
            CountClicks = 0;

        }

    }
    
    /// <summary>
    /// Click is always true here, so the road stops unless a swipe has already set Upgrade.
    /// </summary>
    void TimerPress() //включаем таймер после окончения можно мушкой передвигать сферу
    {
        if (Upgrade == false && Click == true)
        {
            game.MovingRoad = false;
        }
        Click = false;

    }

    public void OnPointerUp(PointerEventData eventData)
    {
        game.MovingRoad = true;
        Upgrade = false;
        Down = false;

    }
    public void OnBeginDrag(PointerEventData eventData)
    {

        // Only the first drag delta is checked against 1% of screen height, e.g. 19.2 px on a 1920
        // px tall screen; smaller moves trigger nothing.
        if (eventData.delta.y > Screen.height * 0.01f)//если двигаем палец вверх запускаем ускоритель
        {

            // Set even with no charges left, which keeps TimerPress from stopping the road.
            Upgrade = true;
            if (StoreData.CountRun > 0) //если есть ускорители
            {
                StoreData.CountRun -= 1;
                PlayerPrefs.SetInt("Run", StoreData.CountRun);
                StoreData.Run.text = PlayerPrefs.GetInt("Run").ToString();
                // TimerRun later restores base values from Levels instead of subtracting, so
                // overlapping boosts all end when the first timer fires.
                game.TranslateSpeed += 5f;
                shere.speed = 350;
                StartCoroutine(TimerRun());
                game.rightRun = true;
                
                if(up.activeSelf == true)
                {
                    PlayerPrefs.SetInt("Study", 3);
                    Destroy(up);
                    game.Study();                   
                }
               

            }

            else if (StoreData.CountRun <= 0 && NoUpgrade == false) //если ускорителей нет
            {
                game.CallFuncittion = true;
                game.rightRun = true;
                NoUpgrade = true;

            }

        }
        if (eventData.delta.y < Screen.height * -0.01f)//если двигаем палец вниз запускаем замедлитель
        {
            Upgrade = true;
            // Requiring speed above 5 keeps the road speed positive after 5 is subtracted.
            if (StoreData.CountSlowTimer > 0 && game.TranslateSpeed > 5)//если есть замедлитель
            {
                StoreData.CountSlowTimer -= 1;
                PlayerPrefs.SetInt("Slow", StoreData.CountSlowTimer);
                StoreData.SlowTimer.text = PlayerPrefs.GetInt("Slow").ToString();
                StartCoroutine(TimerSlow());
                game.rightSlowTimer = true;             
                game.TranslateSpeed -= 5f;
                shere.speed = 180;
                if (down.activeSelf == true)
                {
                    PlayerPrefs.SetInt("Study", 4);
                    Destroy(down);
                    game.Study();
                }
                
            }

            else if (StoreData.CountSlowTimer <= 0 && NoUpgrade == false)
            {
                game.CallFuncittion = true;
                game.rightSlowTimer = true;
                NoUpgrade = true;
            }

        }

    }
    IEnumerator TimerRun() //таймер действия ускорителя
    {
        yield return new WaitForSeconds(1);
        game.TranslateSpeed = Levels.SpeedMovingRoad;
        shere.speed = Levels.SpeedRotationShere;
        game.leftRun = true;
    }

    IEnumerator TimerSlow()//таймер действия замедлителя
    {
        yield return new WaitForSeconds(1);
        game.leftSlowTimer = true;
        game.TranslateSpeed = Levels.SpeedMovingRoad;
        shere.speed = Levels.SpeedRotationShere;
    }
    /// <summary>
    /// Left empty but required: the event system sends OnBeginDrag only to objects that handle
    /// drag.
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {

    }
}
