/*
 * Runs one planting spot. Planting a seed consumes it and starts growth. Growth spawns the plant
 * prefab, slows its animation to last the whole grow time, and drives a countdown clock and a
 * rotating arrow every frame until the resource marker appears. Collecting the plant's loot calls
 * Clear, which resets the spot so the plant button shows again. SetTime only has an effect after
 * StartGrow has created the animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class Plant : MonoBehaviour
{
    [Header("References")]
    public GameObject plant;

    public Transform plantPosition;
    public GameObject plantButtonTrigger;

    private Animation plantGrowAnimation;

    [Header("References/prefab")]
    public GameObject plantPrefab;

    [Header("References/UI")]
    public GameObject clock;

    public Transform arrow;
    public GameObject resource;
    public Text clockText;

    [Header("Stats")]
    public float plantGrowTime = 300;

    /// <summary>
    /// Seconds grown so far; -1 means nothing is planted.
    /// </summary>
    public float progress = -1;

    [HideInInspector]
    public bool isGrow = false;

    public void Clear()
    {
        plantButtonTrigger.SetActive(true);
        progress = -1;
        isGrow = false;
        resource.SetActive(false);
    }

    public void PlantSeed()
    {
        if (InventoryBackpack.Instance.HaveItem(ItemType.CarrotSeed))
        {
            GameController.Instance.ConsumeItem(ItemType.CarrotSeed);
            StartGrow();
        }
        else
        {
            LootJournal.Instance.AddText("де семки?");
        }
    }

    public void StartGrow()
    {
        progress = 0;
        isGrow = true;
        clock.SetActive(true);

        resource.SetActive(false);
        plantButtonTrigger.SetActive(false);

        plant = Instantiate(plantPrefab, transform);
        plant.transform.localPosition = plantPosition.localPosition;
        plantGrowAnimation = plant.GetComponent<Animation>();

        foreach (AnimationState state in plantGrowAnimation)
        {
            // A speed of 1/plantGrowTime stretches a one-second clip over the full grow time, for
            // example 300 s at the default.
            state.speed = 1 / plantGrowTime;
        }
        LootItem item = plant.GetComponent<LootItem>();
        item.afterCollect = new UnityEngine.Events.UnityEvent();
        item.afterCollect.AddListener(() =>
        {
            Clear();
        });
    }

    public void SetTime(float time)
    {
        if (plantGrowAnimation)
        {
            progress = time;
            foreach (AnimationState state in plantGrowAnimation)
            {
                // Clip time is scaled the same way as the speed, so 150 s of 300 puts a one-second
                // clip at 0.5.
                state.time = time / plantGrowTime;
            }
        }
    }

    void Update()
    {
        if (isGrow && progress < plantGrowTime)
        {
            // The arrow turns from 180 degrees at progress 0 to 540 at the end, one full turn over
            // the grow time.
            arrow.localRotation = Quaternion.Euler(0, 0, 180 * (1 + 2 * progress / plantGrowTime));

            // The +1 keeps the clock from reaching 0:00 early: at 300 s with progress 0.5 it shows
            // 5:00, and at progress 299.5 it shows 0:01.
            int timeLeft = Mathf.FloorToInt(plantGrowTime + 1 - progress);
            int minutes = Mathf.FloorToInt(timeLeft / 60.0f);
            int seconds = timeLeft % 60;
            clockText.text = string.Format("{0}:{1:00}", minutes, seconds);

            progress += Time.deltaTime;
            // Once progress reaches the grow time, the clock hides and the resource shows, and the
            // condition above stops further updates.
            if (progress >= plantGrowTime)
            {
                clock.SetActive(false);
                resource.SetActive(true);
            }
        }
    }

    void Start()
    {
        plantButtonTrigger.SetActive(true);
    }
}
