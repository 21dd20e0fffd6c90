using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
    public float minutes;
    public float seconds = 0;
    public Text timerTxt;
    void Start()
    {
        InvokeRepeating("timerFunction", 0f, 1f);
    }
    /// <summary>
    /// Runs once a second. It rolls the minutes over, counts down and shows the value.
    /// </summary>
    void timerFunction()
    {
        // The roll-over comes before the count, so the display reads m:0 and then m-1:59, never
        // m-1:60.
        if(seconds == 0 && minutes > 0)
        {
            minutes -= 1;
            seconds = 60;
        }
        seconds = seconds - 1;
        timerTxt.text = minutes.ToString() + ":" + seconds.ToString();
        // With minutes 0 this is reached at 0:0. The counter keeps running afterwards and goes
        // negative, calling levelFail only at this one tick.
        if(minutes == 0 && seconds == 0)
        {
            GamePlaymanager._instance.levelFail();
        }
    }
    void Update()
    {
        
    }

}
