/*
 * Cycles rain on its own timers. While on, the rain follows the camera at height 195 and stops
 * under water. The first rain lasts 30-179 whole seconds, then it alternates between 30-179
 * seconds dry and 30-59 seconds of rain. RandomRain can also flip on.
 */
using UnityEngine;

public class Rain : MonoBehaviour {
    public Transform trCamera;
    public ParticleSystem prain;
    public ParticleSystem prain2;
    public AudioSource aus;

    public UnderwaterCamera underwater;
    public float timer = 0.25F;
    private float t = 0;
    public bool on = true;
    
    void Awake ()
    {
        underwater = FindObjectOfType<UnderwaterCamera>();
        timer = Random.Range(30, 180);

        
    }	

    void SetEmission(bool value)
    {
    }

    void Update ()
    {
        t += Time.deltaTime;
        if (on == true)
        {
            // Only prain's object is deactivated; prain2 is stopped but stays active.
            if (underwater.isUnder==true)
            {
                prain.Stop();
                prain2.Stop();
                prain.enableEmission=false;
                prain2.enableEmission=false;
                prain.gameObject.SetActive(false);
            }
            else
            {
                prain.gameObject.SetActive(true);
                prain.Play();
                prain2.Play();
                prain.enableEmission=true;
                prain2.enableEmission=true;
            }
            prain.transform.position = new Vector3(trCamera.position.x, 195, trCamera.position.z);
            aus.volume = 1;
            // Draws the next dry period; the next rain period, drawn below, is shorter.
            if (t >= timer)
            {
                t = 0;
                timer = Random.Range(30, 180);
                prain.enableEmission=false;
                prain2.enableEmission=false;
                on = false;
            }
        }
        else
        {
            if (t>= timer)
            {
                t = 0;
                timer = Random.Range(30, 60);
                on = true;
                prain.enableEmission=true;
                prain2.enableEmission=true;
            }
            // While dry, the sound is muted through volume only.
            aus.volume =0;
        }
        
    }
}
