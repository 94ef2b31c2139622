/*
 * Flips the Rain component's on flag when its timer runs out, first after 60 seconds. It then
 * waits 20-60 seconds if rain started, or 60-240 if it stopped.
 */
using UnityEngine;

public class RandomRain : MonoBehaviour {
    float t = 0;
    [SerializeField] public float timer = 60;
    Rain rain;


    // Use this for initialization
    void Awake ()
    {
        rain = GetComponent<Rain>();
        
	}
	
	// Update is called once per frame
	void Update ()
    {
        t += Time.deltaTime;
        if (t >timer)
        {
            t = 0;
            rain.on = !rain.on;
            if(rain.on)
                timer = Random.Range(20f, 60f);
            else
                timer = Random.Range(60f, 240.0f);
        }
	}
}
