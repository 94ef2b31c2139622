/*
 * Offers a sleep button while the player is inside this trigger above the water surface, and plays
 * a six-second sleep sequence when it is pressed. Awake pulls the UI and day-night references from
 * GameController. Sleeeep starts the timer, hides the joystick and the button, and triggers the
 * camera animation. Update then fades the screen to black, applies the rest effects once while the
 * screen is dark, fades back in and restores the joystick.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.EventSystems;
using UnityEngine.Events;

public class Sleeping : MonoBehaviour
{
    public DayNightSurvival daynight;
    public GameObject textSleeping;
    public GameObject btnSleep;
    public Image faderBlack1;
    public Image faderBlack2;
    public float timer;
    bool timerAdd;
	// Use this for initialization
	void Awake ()
    {
        timer = 0f;

        daynight = GameController.Instance.daynight;
        textSleeping = GameController.Instance.textSleeping;
        faderBlack1 = GameController.Instance.faderBlack1;
        faderBlack2 = GameController.Instance.faderBlack2;
        btnSleep = GameController.Instance.btnSleep;
    }
    public void Sleeeep()
    {
        timer = 6f;

        textSleeping.SetActive(true);

        GameController.Instance.HideJOY();

        btnSleep.SetActive(false);

        GameController.Instance.cameraAnimator.SetTrigger("Sleep");

        timerAdd = true;
    }
    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            //выясняем - под водой игрок или над. Если выше уровня поверхности, то СПАТЬ

            Vector3 tempPosition = col.transform.position;
            
            if (tempPosition.y > GameObject.Find("WaterProDaytime").transform.position.y)
            {
                btnSleep.SetActive(true);
                // OnTriggerExit removes every listener from this callback, so each stay in the
                // trigger registers afresh.
                btnSleep.GetComponent<EventTrigger>().triggers[0].callback.AddListener((data) => { Sleeeep(); });   //событие нажатия кнопки "Спать"

            }   
        }
    }
    void OnTriggerExit(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            btnSleep.SetActive(false);
            btnSleep.GetComponent<EventTrigger>().triggers[0].callback.RemoveAllListeners();   //событие нажатия кнопки "Спать"
        }
    }
    float a;
	// Update is called once per frame
	void Update ()
    {
        if (timer > 0)
        {
            timer -= Time.deltaTime;

            // a is 1 (clear) above timer 5, falls to 0 between 5 and 4, stays 0 (black) from 4 to
            // 2 and rises again until 1; for example, timer 4.5 gives 0.5, half dark.
            a = Mathf.Abs(timer - 3) - 1;

            if (a > 1)
            {
                a = 1;
            }
            else if (a < 0)
            {
                a = 0;
                // timerAdd limits the effects to the first fully black frame: health changes by a
                // quarter of healthMax, energy values are set from their maximums and 0.3 is added
                // to the day-night time.
                if (timerAdd)
                {
                    PlayerData data = GameController.Instance.playerData;

                    data.ChangeHealth(GameController.Instance.playerData.healthMax * 0.25f);
                    data.ChangeMaxEnergy(GameController.Instance.playerData.maxEnergyMax);
                    data.ChangeEnergy(GameController.Instance.playerData.energyMax);
                    daynight.AddTime(0.3f);

                    timerAdd = false;
                }                
            }

            faderBlack1.color = new Color(0, 0, 0, 1 - a);
            faderBlack2.color = new Color(0, 0, 0, 1 - a);
            

            // Zeroing the timer stops this branch on later frames.
            if (timer <= 0)
            {
                timer = 0;

                GameController.Instance.ShowJOY();

                textSleeping.SetActive(false);
            }
        }
    }
}
