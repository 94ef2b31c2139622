/*
 * Runs a timed desalting cycle. SetWater starts it by spawning a hidden copy of the water object
 * under this transform. Update then advances progress each frame, turning the clock arrow, showing
 * the remaining time as m:ss and raising particle emission. When progress reaches desalterTime,
 * the water copy and the resource indicator appear. Collecting that water calls Clear, which
 * restores the start trigger and resets progress to -1. Start must cache the emission module
 * before SetEmmision is used.
 */
using UnityEngine;
using UnityEngine.UI;


public class Desalter : MonoBehaviour
{

    [Header("References")]
    public GameObject desalterButtonTrigger;

    public ParticleSystem particles;
    

    public GameObject water;

    [Header("References/UI")]
    public GameObject clock;
    public Transform arrow;
    public GameObject resource;
    public Text clockText;

    [HideInInspector]
    public bool isDesalting;

    private ParticleSystem.EmissionModule emissionModule;
    private ParticleSystem.MinMaxCurve minmaxCurve;

    private GameObject tempWater;

    [Header("Stats")]
    public float desalterTime = 300;
    public float progress = -1;


    public void Clear()
    {
        desalterButtonTrigger.SetActive(true);

        progress = -1;
        isDesalting = false;
        clock.SetActive(false);
        resource.SetActive(false);

        SetEmmision(0);
    }

    public void SetWater()
    {
        progress = 0;
        isDesalting = true;
        desalterButtonTrigger.SetActive(false);

        clock.SetActive(true);
        resource.SetActive(false);

        // Start deactivates the template, so this copy stays hidden until Update activates it at
        // the end of the cycle.
        tempWater = Instantiate(water, transform);

        LootItem li = tempWater.GetComponent<LootItem>();
        li.afterCollect = new UnityEngine.Events.UnityEvent();
        // A new event replaces any listeners the prefab carried, so collecting this copy only
        // resets the desalter.
        li.afterCollect.AddListener(delegate { Clear(); });
    }

    void SetEmmision(float value)
    {
        minmaxCurve.constantMax = value;
        emissionModule.rateOverTime = minmaxCurve;
    }

    public void SetTime(float time)
    {
        if (isDesalting)
        {
            progress = time;
        }
    }

    void Update()
    {
        if (isDesalting && progress < desalterTime)
        {
            progress += Time.deltaTime;

            // The arrow angle goes from 180 degrees at progress 0 to 540 at desalterTime, one full
            // turn.
            arrow.localRotation = Quaternion.Euler(0, 0, 180 * (1 + 2 * (progress / desalterTime)));

            // Example: with desalterTime 300 and progress 0.5, floor(300.5) is 300, which is shown
            // as 5:00.
            int roundedProgress = Mathf.FloorToInt(desalterTime + 1 - progress);

            int min = Mathf.FloorToInt(roundedProgress / 60f);
            int sec = roundedProgress % 60;

            clockText.text = string.Format("{0}:{1:00}", min, sec);

            // Emission rises linearly from 0 to 3 over the cycle.
            SetEmmision((progress / desalterTime) * 3);

            if (progress >= desalterTime)
            {
                tempWater.SetActive(true);
                clock.SetActive(false);
                resource.SetActive(true);
            }
        }
    }

    void Start()
    {
        emissionModule = particles.emission;
        minmaxCurve = emissionModule.rateOverTime;
        desalterButtonTrigger.SetActive(true);
        water.SetActive(false);
        SetEmmision(0);
    }
}
