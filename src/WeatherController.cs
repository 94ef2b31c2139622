/*
 * Changes this object's particle emission rate at intervals drawn between minChangeTime and
 * maxChangeTime, shifting it by a random step and keeping it within 0-200.
 */
using UnityEngine;

/// Управление погодой - увеличиваем - уменьшаем количество частиц.
[RequireComponent(typeof(ParticleSystem))]
public class WeatherController : MonoBehaviour
{   
    ParticleSystem ps;
    float timer = 0f;
   [SerializeField] public float minChangeTime = 30;
   [SerializeField] public float maxChangeTime = 240;

    void Start ()
    {        
        ps = GetComponent<ParticleSystem>();
        // The tiny start value makes the first change happen on the first frame.
        timer = 0.001f;
    }

    // Update is called once per frame
    void Update()
    {
        if (timer > 0)
        {
            timer -= Time.deltaTime;
            if (timer < 0)
            {
                timer = Random.Range(minChangeTime, maxChangeTime);
                ParticleSystem.EmissionModule em = ps.emission;
                ParticleSystem.MinMaxCurve rateCurve = em.rateOverTime;
                float rate = rateCurve.constantMax;
                // The integer Range gives -80 to 79; a rate of 150 plus 70 clamps to 200.
                rate = Mathf.Clamp(rate + Random.Range(-80, 80), 0, 200);
                rateCurve.constantMax = rate;
                em.rateOverTime = rateCurve;
                print("change Weather to " + rate);
            }
        }
    }
}
