/*
 * Counts down from myTime seconds on a UILabel once go_start is called, showing one decimal. The
 * label turns label_color[2] on start, label_color[0] below 10 seconds and label_color[1] below 5.
 * Once stopped, time holds elapsed seconds instead of remaining ones.
 */
using UnityEngine;

public class ClockScript : MonoBehaviour
{
    public float myTime;
    public Color[] label_color;

    UILabel label;


    float time;
    float start_time;
    bool start;
    bool orange, red;

    void Awake()
    {
        label = GetComponent<UILabel>();
        time = 1f;

    }

    void Start()
    {
        start_time = Time.time;
    }

    void Update()
    {
        if (start)
        {

            

            // Remaining seconds; for example, myTime 30, started at 100, now 125 gives 5.
            time = (myTime - Time.time) + start_time;
        
            

            // Because of the else-if, red cannot be set in the same frame that orange is set, so
            // it comes a frame later at the earliest.
            if (!orange && time < 10f)
            {
                orange = true;
                label.color = label_color[0];
            }
            else if (!red && time < 5f)
            {
                red = true;
                label.color = label_color[1];
            }

            if (time < 0)
            {
                time = 0;
            }

            label.text = time.ToString("F1") + "";

        }
    }

    public float get_time_left()
    {
        return time;
    }


    public void go_start()
    {
        time = 1f;
        start_time = Time.time;
        start = true;
        orange = false;
        red = false;

  

        label.color = label_color[2];
    }


    public void stop_time()
    {

   
        // After stopping, time holds elapsed seconds, so get_time and get_time_left both return
        // that value.
        time = Time.time - start_time;

        label.text = time.ToString("F1") + "";

        
      

        start = false;
    }

    public float get_time()
    {
        return this.time;
    }
}
