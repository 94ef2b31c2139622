/*
 * Runs the day cycle: stime advances from 0 to 360 at speed degrees per second and rolls this
 * object about z. The angle plus offsetDayInGrad becomes an hour and minute, and wrapping past
 * hour 0 adds a day. The brightness factor time then blends sun, ambient light, skybox and, above
 * water, fog.
 */
using UnityEngine;
using UnityEngine.UI;

public class DayNightSurvival : MonoBehaviour {

    private static DayNightSurvival _instance;
    [Header("Day colors")]
    public Color colorDay = Color.white;
    public Color colorNight = Color.black;
    public Color colorAmbDay = Color.white;
    public Color colorAmbNight = Color.black;

    
    [Header("Stats")]
    public float speed = 10f;
    public float time = 1f;
    public float maxIntensity = 1f;
    public int offsetDayInGrad = 180;
	
	
	
	[Header("Fog")]
	public Color fogDayColor;
	public Color fogNightColor;
	public AnimationCurve startFogCurve;
	public AnimationCurve endFogCurve;

	public float stime;
	
    [Header("Other")]
    public Light sun;
    public Material skybox;
    public Text dayCounter;

    public int h = 0;
    public int m = 0;
    int prevh = 0;

    Color sunColor;
	
	float rx;
	float ry;
    Color ambColor;
    bool oneshot = false;


    /// <summary>
    /// Finds the scene instance on first use and caches it.
    /// </summary>
    public static DayNightSurvival Instance
    {
        get
        {
            if(_instance == null)
            {
                _instance = FindObjectOfType<DayNightSurvival>();

            }
            return _instance;
        }
    }

    void Awake()
    {
        rx = transform.rotation.eulerAngles.x;
        ry = transform.rotation.eulerAngles.y;
    }

    public float GetDayTime()
    {
        return speed*4000;
    }

    /// <summary>
    /// Converts days to degrees, so 0.25 adds 90.
    /// </summary>
    public void AddTime(float tm)
    {
        stime += tm * 360;
        if(stime>360)
        {
            stime -= 360;
        }
    }

    void Update()
    {
        UpdateTime();
    }

    public void UpdateTime()
    {
        stime += Time.deltaTime * speed;
        // Wraps to exactly 0, dropping the overshoot.
        if (stime > 360.0)
        {
            stime = 0.0f;
        }
        prevh = h;
        // 15 degrees per hour: stime 90 with offset 180 gives 270 / 15 = hour 18.
        h = (int)((int)(stime + offsetDayInGrad) % 360 / 15.0f);
        // Whole degrees times 4 give minutes, so m moves in 4 minute steps: 272 degrees gives
        // 18:08.
        m = (int)((int)(stime + offsetDayInGrad) % 360 / 15.0f * 60) - h * 60;
        // With offset 180, the hour falls from 23 to 0 at stime 180, when time is darkest.
        if(prevh > h)
        {
            GameController.Instance.Day++;
            LootJournal.Instance.AddText(GameController.Instance.Day.ToString() + " days");
        }

        dayCounter.text = "DAY " + GameController.Instance.Day.ToString();
        if (time < 0.5f)
        {
            dayCounter.text += " Night";
        }
        else
        {
            dayCounter.text += " Day";
        }
		
		if (!GameController.Instance.playerData.underwaterCamera.isUnder)	{
		
		// Uses the time from the previous frame, since time is recomputed below.
		float flt=EaseInOut(time,0,1,1);
		Color c=fogDayColor*flt+(1-flt)*fogNightColor;
		RenderSettings.fogColor=c;
		
		RenderSettings.fogStartDistance=startFogCurve.Evaluate(1-time);
		RenderSettings.fogEndDistance=endFogCurve.Evaluate(1-time);
		}
		
        transform.rotation = Quaternion.Euler(rx, ry, stime);
        // 1 at stime 0 or 360, 0 at 180, 0.5 at 90 or 270.
        time = Mathf.Abs((stime - 180.0f) / 180.0f);
        sun.intensity = time * maxIntensity;
        sunColor = colorDay * time + colorNight * (1f - time);
        sun.color = sunColor;
        ambColor = colorAmbDay * time + colorAmbNight * (1f - time);
        RenderSettings.ambientLight = ambColor;
        if (skybox != null)
        {
            skybox.SetFloat("_Exposure", 0.2f + 0.8f * time);
            // An S curve that maps time 0, 0.5 and 1 to blends 0, 0.5 and 1.
            float blendSky = Mathf.Cos((time - 0.5f) * Mathf.PI - Mathf.PI / 2.0f) / 2.0f + 0.5f;
            skybox.SetFloat("_Blend", blendSky);
        }
    }
    /// <summary>
    /// Quadratic ease-in-out; with 0, 1, 1 as arguments, time 0.25 gives 0.125 and 0.75 gives
    /// 0.875.
    /// </summary>
    private float EaseInOut(float time, float startTime, float changeValue, float duration)
    {
        time /= duration / 2;
        if (time < 1)
            return changeValue / 2 * time * time + startTime;
        time--;
        return -changeValue / 2 * (time * (time - 2) - 1) + startTime;
    }
}
