/*
 * A persisted energy meter that refills over real time. Start sets the static self and loads the
 * saved state, and each frame Update calls updateEnargyTime. While energy is below MAX_NUM, that
 * method counts the whole REVECT_TIME intervals since startEnargyTime, adds one point per interval
 * and keeps the leftover seconds in subTime; getSubTime formats subTime for display. updateEnargy
 * and AddEnargy apply purchases or spending and start or stop the timer. Every change is written
 * to PlayerPrefs through the static saveEnargyData, which reads self, so Start must have run
 * before it is called.
 */
using UnityEngine;

public class EnargyMgr : MonoBehaviour
{
    public static EnargyMgr self;

    /// <summary>
    /// Cap on energy; the refill timer runs only while curEnargy is below it.
    /// </summary>
    public int MAX_NUM;

    /// <summary>
    /// Seconds needed to regain one point. It is used as a divisor, so it must be greater than
    /// zero.
    /// </summary>
    public int REVECT_TIME;

    [System.NonSerialized]
    public int curEnargy;

    [System.NonSerialized]
    public int subTime;

    /// <summary>
    /// Refill start time, stored as local DateTime text and moved forward by whole intervals as
    /// points are granted.
    /// </summary>
    string startEnargyTime;

    /// <summary>
    /// True while the refill timer is running; persisted as "1" or "0".
    /// </summary>
    bool beEnaryTime;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        self = this;
        getEnargyData();
    }

    void Update()
    {
        updateEnargyTime();
    }

    public void updateEnargyTime()
    {
        // When the meter is full, the timer stays paused and subTime keeps its last value.
        if (curEnargy >= MAX_NUM) return;

        // The first frame below the cap starts the timer from now and saves that start time.
        if (!beEnaryTime)
        {
            beEnaryTime = true;
            startEnargyTime = System.DateTime.Now.ToString();
            saveEnargyData();
        }

        System.DateTime t1 = System.DateTime.Now;  
        // The start time is stored as a string in the local culture format and parsed back the
        // same way; a value that no longer parses restarts the timer now.
        System.DateTime t2; //获取启动时间
        if (!System.DateTime.TryParse(startEnargyTime, out t2))
        {
            t2 = t1;
            startEnargyTime = t2.ToString();
            saveEnargyData();
        }

        // The fraction of a second is truncated. If the clock reads earlier than the start,
        // seconds is negative, enargyNum is not positive, and nothing is added.
        int seconds = (int)(t1 - t2).TotalSeconds;
        int enargyNum = seconds / REVECT_TIME;
        if (enargyNum > 0)
        {
            curEnargy += enargyNum;
            if (curEnargy >= MAX_NUM)
            {
                curEnargy = MAX_NUM;
                beEnaryTime = false;
            }
            else
            {
                // The start moves forward only by the intervals already granted, so the partial
                // interval still counts toward the next point.
                t2 = t2.AddSeconds(enargyNum * REVECT_TIME);
                startEnargyTime = t2.ToString();
            }
            saveEnargyData();
        }
        // Example: REVECT_TIME 300 and 750 s elapsed give enargyNum 2, a start moved 600 s
        // forward, and subTime = 300 - (750 - 600) = 150.
        subTime = REVECT_TIME - (seconds - REVECT_TIME * enargyNum);
    }

    /// <summary>
    /// Builds a zero-padded "mm:ss" string, for example 150 becomes "02:30". Minutes are not
    /// capped, so 6000 s shows as "100:00".
    /// </summary>
    public string getSubTime()
    {
        int second = subTime % 60;
        int minute = subTime / 60;
        string tmp = string.Empty;
        if (minute > 9)
        {
            tmp += minute;
        }
        else
        {
            tmp += "0" + minute;
        }
        tmp += ":";
        if (second > 9)
        {
            tmp += second;
        }
        else
        {
            tmp += "0" + second;
        }
       
        return tmp;
    }

    /// <summary>
    /// Returns false only when spending with an empty meter. Otherwise it applies num, starts the
    /// timer if the result is below the cap, or stops the timer and clamps to MAX_NUM, then saves.
    /// </summary>
    public bool updateEnargy(int num)
    {
        if (num < 0 && curEnargy <= 0)
        {
            return false;
        }

        curEnargy += num;

        if (curEnargy < MAX_NUM)
        {
            if (!beEnaryTime)
            {
                beEnaryTime = true;
                startEnargyTime = System.DateTime.Now.ToString();
            }
        }
        else
        {
            beEnaryTime = false;
            subTime = 0;
            if (curEnargy > MAX_NUM)
            {
                curEnargy = MAX_NUM;
            }
        }
        saveEnargyData();
        return true;
    }
    /// <summary>
    /// 无容错的减法
    /// </summary>
    /// <param name="num"></param>
    public void AddEnargy(int num)
    {
        // Unlike updateEnargy, there is no refusal on an empty meter and no clamp above MAX_NUM.
        curEnargy += num;
        if (curEnargy < MAX_NUM)
        {
            if (!beEnaryTime)
            {
                beEnaryTime = true;
                startEnargyTime = System.DateTime.Now.ToString();
            }
        }
        else
        {
            beEnaryTime = false;
            subTime = 0;
        }
        saveEnargyData();
    }

    public static void saveEnargyData()
    {
        PlayerPrefs.SetInt("curEnargy", self.curEnargy);
        PlayerPrefs.SetString("startEnargyTime", self.startEnargyTime);
        PlayerPrefs.SetString("beEnaryTime", self.beEnaryTime ? "1": "0");
    }

    /// <summary>
    /// On first run there is no "curEnargy" key, so the meter starts full with the timer stopped,
    /// and that state is saved at once.
    /// </summary>
    public static void getEnargyData()
    {
        
        if (PlayerPrefs.HasKey("curEnargy"))
        {
            self.curEnargy = PlayerPrefs.GetInt("curEnargy");
            self.startEnargyTime = PlayerPrefs.GetString("startEnargyTime");
            self.beEnaryTime =PlayerPrefs.GetString("beEnaryTime").Equals("1") ? true :false;
        }
        else
        {
            self.curEnargy = self.MAX_NUM;
            self.beEnaryTime = false;
            saveEnargyData();
        }
    }
}
